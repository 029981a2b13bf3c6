/*
 * Holds the highlight material that InteractableObject copies into its static highlightMaterial in
 * Start.
 */
using UnityEngine;


//====================================================================
//
// World Globals
//
//====================================================================


public class InteractableGlobals : MonoBehaviour {

    public Material highlightMaterial;
}
