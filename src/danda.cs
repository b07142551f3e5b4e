/*
 * Once at start, turns this object so its forward matches the main camera's up and its up points
 * back toward the camera.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class danda : MonoBehaviour
    {
        public danda() {
        }
        public virtual void Start() {
            transform.rotation = Quaternion.LookRotation(Camera.main.transform.up, -Camera.main.transform.forward);
        }
        public virtual void Update() {
        }
    }
