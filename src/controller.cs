/*
 * A component with no behaviour, holding one static int and one static string.
 */
using UnityEngine;

[System.Serializable]
public class controller : MonoBehaviour
{
	[System.NonSerialized] public static int banda_set;
	[System.NonSerialized] public static string naam;
}
