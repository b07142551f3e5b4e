/*
 * Tracks a golf ball's physics and reports outcomes through static flags on banda. Touching
 * objects whose names contain bunker or Terrain marks the ball as landed and adds drag by club
 * type. Triggers handle water, out-of-range and hole cases. Once landed and nearly still,
 * FixedUpdate freezes the ball and raises banda.ball_stop.
 */
using UnityEngine;

[System.Serializable]
public class ball_script : MonoBehaviour{
[System.NonSerialized]
public static bool thapa;
 public void Start(){thapa = false;} 
 private bool isgrounded;
 
 public GameObject water_fountain;
 public GameObject water_splash;
 
public void FixedUpdate () {
// Freezing needs both a landing and slow spin: a ball spinning at 0.5 rad/s after touching Terrain
// stops, but one still in the air does not.
if(rigidbody.angularVelocity.magnitude < 0.8f && thapa)
{ rigidbody.constraints = RigidbodyConstraints.FreezeAll;
banda.ball_stop = true;
}

// isgrounded is reset every physics step, so drag falls to 0 on any step where OnCollisionStay did
// not set the flag again.
if(!isgrounded)
	rigidbody.drag = 0;
isgrounded = false;
}

public void OnCollisionEnter (Collision other)
{
if(other.collider.gameObject.name.Contains("bunker") || other.collider.gameObject.name.Contains("Terrain"))
thapa = true;
}

 public void OnTriggerEnter (Collider other) 
 {
  // Both effects spawn at the ball's position before it is destroyed, since the position is
  // unavailable afterward.
  if(other.collider.gameObject.name.Contains("Water") )
 {
 Instantiate(water_fountain, transform.position, Quaternion.identity);
 Instantiate(water_splash, transform.position, Quaternion.identity);
 
 banda.water_hazard = true;
 Destroy(gameObject);
 }
 if(other.collider.gameObject.name.Contains("range"))
 {
  banda.out_bounds = true;
  Destroy(gameObject);
  }
  
 // Unlike water and range, reaching the hole only sets the flag and leaves the ball alive.
 if(other.collider.gameObject.name.Contains("hole"))
 {
 banda.ball_hole = true;
  
 } 
 
    }

 
 public void OnCollisionExit(Collision other)
 {
 isgrounded = false;
 }
 
 public void OnCollisionStay(Collision other)
 {
 if(other.collider.gameObject.name.Contains("bunker") || other.collider.gameObject.name.Contains("Terrain"))
 {
   isgrounded = true;
   		// Putts roll with lower drag (0.5) than other shots (1.5).
   		if(!banda.is_putter)
        rigidbody.drag = 1.5f;
        else
        rigidbody.drag = 0.5f;
   }
 }
}
