/*
 * Positions the camera each frame after other movement. It sits `distance` behind the target along
 * a yaw eased toward the target's yaw (or a fixed 45 degrees), at a height eased toward the
 * target's height plus `height`. It then looks either at the target or at a fixed-height point
 * under `target_look`.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class AutoAim : MonoBehaviour
{
public Transform target;
public Transform target_look;
public float distance = 10.0f;
public float height = 5.0f;
public float heightDamping = 0.0f;
public float rotationDamping = 0.0f;
public bool one_item =false;

public bool gaindi_going = false;

public void LateUpdate () {

    if (!target)
        return;
    float wantedRotationAngle = target.eulerAngles.y;
    float wantedHeight = target.position.y + height;
    float currentRotationAngle = transform.eulerAngles.y;
    float currentHeight = transform.position.y;
	// When gaindi_going is set, yaw eases toward 45 degrees instead of the target's yaw. With
	// rotationDamping at its default 0, the lerp factor is 0 and yaw stays put.
	if(gaindi_going)
   	 currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, 45, rotationDamping * Time.deltaTime);
   	 else
     currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
    
    // Height uses plain deltaTime as its factor, so at 60 fps about 1.7% of the remaining gap
    // closes each frame.
    currentHeight = Mathf.Lerp (currentHeight, wantedHeight, Time.deltaTime);     

Quaternion currentRotation = Quaternion.Euler (0,currentRotationAngle,0);
transform.position = target.position;
transform.position -=currentRotation * Vector3.forward * distance;

Vector3 t = transform.position;
t.y = currentHeight;
transform.position = t;


// With one_item false, target_look must be assigned; the look point keeps its x and z but is
// pinned at y = 16.
if(one_item)
transform.LookAt (target);
else
transform.LookAt (new Vector3(target_look.position.x,16,target_look.position.z));
   }
}
