/*
 * Turns the camera toward the static target, easing with Slerp when smooth is set and snapping
 * with LookAt otherwise; with no target it does nothing.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
[AddComponentMenu("Camera-Control/Smooth Look At")]
public class SmoothLookAt : MonoBehaviour
    {
        [NonSerialized]
        public static Transform target;
        public float damping;
        public bool smooth;
        public SmoothLookAt() {
            damping = 6;
            smooth = true;
        }
        public virtual void LateUpdate() {
            if (target) if (smooth) {
                Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
                // The Slerp fraction is damping times frame time; a damping of 6 at 1/60 s closes
                // a tenth of the remaining angle per frame.
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime*damping);
            } else transform.LookAt(target);
        }
        public virtual void Start() {
            if (rigidbody) rigidbody.freezeRotation = true;
        }
    }
