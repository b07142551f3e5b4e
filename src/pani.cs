/*
 * When an object named exactly "golf ball-03(Clone)" enters this trigger, spawns cheent at its
 * position and zeroes its linear and angular velocity.
 */
using UnityEngine;

[System.Serializable]
public class pani : MonoBehaviour
{
public GameObject cheent;

 public void OnTriggerEnter (Collider other)
 {
 Debug.Log(other.gameObject.name);
 	if(other.gameObject.name == "golf ball-03(Clone)")
	{
	Instantiate(cheent, other.gameObject.transform.position,Quaternion.identity);
	other.gameObject.rigidbody.velocity = Vector3.zero;
	other.gameObject.rigidbody.angularVelocity = Vector3.zero;
	}
 }
}
