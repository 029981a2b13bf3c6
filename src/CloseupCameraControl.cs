/*
 * Runs the close-up inspection view. It holds a view node at a fixed local depth, finds a
 * MouseRotate for turning the item, and manages a light rig whose starting intensities and colours
 * are recorded so they can be scaled, tinted and restored. Start fills in defaults, records the
 * rig and switches its lights off. Update then rewrites the node's local z every frame, so any
 * other change to that depth is overwritten.
 */
using UnityEngine;


//====================================================================
//
// Control of inspecting a closged up objejct
//
//====================================================================


public class CloseupCameraControl : MonoBehaviour {

    public GameObject itemViewNode;
    public float viewNodeDistance;
    public float closeupScalingMulti;

    public MouseRotate mouseItemRotation;

    public GameObject lightRigGroup;
    public Light[] lights;
    public float[] sourceIntensities;
    public Color[] sourceColors;

    void Start () {
        if (itemViewNode == null) {
            Debug.LogError( "no itemViewNode specified in " + name );
        } else {
            // Zero or less means unset, and the node's current local z is used: a node at local z
            // 0.4 gives a distance of 0.4.
            if (viewNodeDistance <= 0) {
                viewNodeDistance = itemViewNode.transform.localPosition.z;
            }
            if (mouseItemRotation == null) {
                mouseItemRotation = itemViewNode.GetComponent<MouseRotate>();
            }
        }

        if (lightRigGroup == null) {
            Debug.LogWarning("No lightgroup found in " + name + ", skipping light stuff");
        } else {
            // The baseline values are recorded once here. The Reset and Scale methods work from
            // these arrays, so lights added under the rig after Start are not covered.
            lights = lightRigGroup.GetComponentsInChildren<Light>();
            sourceIntensities = new float[lights.Length];
            sourceColors = new Color[lights.Length];
            for (int l = 0; l < lights.Length; l++) {
                sourceIntensities[l] = lights[l].intensity;
                sourceColors[l] = lights[l].color;
            }
        }

        // The rig starts switched off and is turned on only through EnableLightrig.
        EnableLightrig(false);

        // A multiplier of zero or less falls back to 1.
        if (closeupScalingMulti <= 0) {
            closeupScalingMulti = 1;
        }

    }

    void Update () {
        UpdateViewNode();
    }

    public void EnableLightrig (bool isOn) {
        if (lightRigGroup == null) {
            return;
        }
        foreach (var ll in lights) {
            ll.enabled = isOn;
        }
    }

    /// <summary>
    /// Scaling always starts from the recorded baseline, so calls do not compound: a light that
    /// started at 2 gets 1 from multi 0.5, then 2 from multi 1.
    /// </summary>
    public void ScaleLightrigIntensities (float multi) {
        if (lightRigGroup == null) {
            return;
        }
        for (int l = 0; l < lights.Length; l++) {
            lights[l].intensity = sourceIntensities[l] * multi;
        }
    }

    /// <summary>
    /// These three methods use the lights array without checking lightRigGroup, so they rely on
    /// Start having filled it.
    /// </summary>
    public void ResetLightrigIntensities () {
        for (int l = 0; l < lights.Length; l++) {
            lights[l].intensity = sourceIntensities[l];
        }
    }

    public void ResetLightrig () {
        ResetLightrigIntensities();
        ResetLightrigColors();
    }

    public void ResetLightrigColors () {
        for (int l = 0; l < lights.Length; l++) {
            lights[l].color = sourceColors[l];
        }
    }

    public void SetLightrigColors (Color color) {
        for (int l = 0; l < lights.Length; l++) {
            lights[l].color = color;
        }
    }

    public void ItemRotate (bool isOn) {
        // This relies on mouseItemRotation being assigned or found on the view node in Start.
        mouseItemRotation.Enabled(isOn);
    }


    //===================================================
    // Helpers
    //===================================================

    void UpdateViewNode () {
        // Only z is forced, and x and y keep whatever they currently are.
        if (itemViewNode == null) {return;}

        itemViewNode.transform.localPosition = new Vector3(
            itemViewNode.transform.localPosition.x,
            itemViewNode.transform.localPosition.y,
            viewNodeDistance
        );
    }
    //===================================================
}
