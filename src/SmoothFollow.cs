/*
 * Places the camera distance behind the static target, follows the target's yaw and height with
 * damping, and looks at it. While Ball.thapa is set, it also zooms distance from 30 down to 20
 * over three seconds and then clears thapa, even when there is no target.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
    {
        [NonSerialized]
        public static Transform target;
        public float height;
        public float heightDamping;
        public float rotationDamping;
        [NonSerialized]
        public static float distance = 10f;
        private float zoomProgress;
        public SmoothFollow() {
            height = 5f;
            heightDamping = 2;
            rotationDamping = 3;
        }
        public virtual void LateUpdate() {
            if (Ball.thapa) {
                zoomProgress += Time.deltaTime/3;
                distance = Mathf.Lerp(30, 20, zoomProgress);
                // Lerp clamps its fraction at 1, so distance lands exactly on 20 after three
                // seconds; at 1.5 seconds it is 25.
                if (distance == 20) {
                    zoomProgress = 0;
                    Ball.thapa = false;
                }
            }
            if (!target) return;
            float wantedRotationAngle = target.eulerAngles.y;
            float wantedHeight = target.position.y + height;
            float currentRotationAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;
            // Damping times frame time is the share of the remaining gap closed each frame; a
            // damping of 3 at 1/60 s closes 5%.
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping*Time.deltaTime);
            Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
            // Starts at the target, steps back distance along its yaw only, then replaces y with
            // the damped height.
            transform.position = target.position;
            transform.position -= currentRotation*Vector3.forward*distance;
            Vector3 newPosition = transform.position;
            newPosition.y = currentHeight;
            transform.position = newPosition;
            transform.LookAt(target);
        }
    }
