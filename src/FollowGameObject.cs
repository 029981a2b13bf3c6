/*
 * Makes this object follow another object's transform every frame, with separate switches for
 * position, rotation and scale. Start records this object's own starting pose for Reset. When
 * keepInitialOffset is set, Start also records the world position and rotation offset from the
 * target, so the pair keeps its starting arrangement. Update either copies the local position and
 * rotation directly or applies the offsets in world space. Scale is copied from the target or held
 * at its starting value.
 */
using System;
using UnityEngine;


//====================================================================
//
// Follow another game object
//
//====================================================================


public class FollowGameObject : MonoBehaviour {

    public GameObject objectToFollow;

    public bool followPosition = true;
    public bool followRotation = true;
    public bool followScale = false;
    public bool followLocal = false;

    public bool keepInitialOffset = true;

    /// <summary>
    /// These fields hold the starting pose and are read only by Reset, plus sourceScale when scale
    /// is not followed.
    /// </summary>
    Vector3 sourcePosition;
    Vector3 sourceScale;
    Quaternion sourceRotation;

    Transform targetTransform;
    Vector3 newPosition;
    Vector3 newScale;
    Quaternion newRotation;
    Vector3 positionOffset;
    Quaternion rotationOffset;

    void Start () {
        sourcePosition = transform.position;
        sourceRotation = transform.rotation;
        sourceScale    = transform.localScale;
        if (objectToFollow == null) {
            Debug.LogWarning("No Object to follow set in " + this.name + ".");
            return;
        }
        // The target's transform is captured here, once.
        targetTransform = objectToFollow.transform;
        if (keepInitialOffset) {
            // This offset is in world space and does not turn with the target. An object starting
            // 2 units east of its target stays 2 units east after the target turns 90 degrees.
            positionOffset = (transform.position - targetTransform.position);
            // This stores the inverse of the target's starting rotation times this object's, so
            // target.rotation * rotationOffset turns this object's start rotation as the target turns.
            rotationOffset = Quaternion.Inverse(targetTransform.rotation) * transform.rotation;
        } else {
            positionOffset = Vector3.zero;
            rotationOffset = Quaternion.identity;
        }
    }

    void Update () {

        if (objectToFollow == null) {
            return;
        }

        // Local mode copies the target's local position and rotation onto this object's local
        // position and rotation, with no offset.
        if (followLocal) {

            if (followPosition) {
                newPosition = targetTransform.localPosition;
            } else {
                // A channel that is not followed keeps its current value.
                newPosition = transform.localPosition;
            }
            if (followRotation) {
                newRotation = targetTransform.localRotation;
            } else {
                newRotation = transform.localRotation;
            }

            transform.localPosition = newPosition;
            transform.localRotation = newRotation;

        } else {

            if (followPosition) {
                newPosition = targetTransform.position + positionOffset;
            } else {
                newPosition = transform.position;
            }
            if (followRotation) {
                newRotation = targetTransform.rotation * rotationOffset;
            } else {
                newRotation = transform.rotation;
            }

            transform.position = newPosition;
            transform.rotation = newRotation;

        }

        if (followScale) {
            newScale = targetTransform.localScale;
        } else {
            // When scale is not followed, it is reset to the starting scale every frame, so any
            // other change to localScale is overwritten.
            newScale = sourceScale;
        }

        transform.localScale = newScale;
    }

    /// <summary>
    /// Puts the object back at its start pose.
    /// </summary>
    public void Reset () {
        // Reset restores the world pose and local scale. If a target is set, the next Update moves
        // the object back to following it.
        transform.position = sourcePosition;
        transform.rotation = sourceRotation;
        transform.localScale = sourceScale;
    }
}
