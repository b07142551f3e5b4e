/*
 * A component with no behaviour, only static counters and flags that any script can read or set.
 */
using UnityEngine;

[System.Serializable]
public class banda : MonoBehaviour
{
	[System.NonSerialized] public static int weather_num, danda_set, hole;
	[System.NonSerialized] public static bool ball_stop, water_hazard, out_bounds, ball_hole, is_putter;
}
