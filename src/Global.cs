/*
 * Holds static score and mode shared by all components; Ball adds its awarded points to score.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class Global : MonoBehaviour
    {
        [NonSerialized]
        public static int score;
        [NonSerialized]
        public static int mode;
        public Global() {
        }
    }
