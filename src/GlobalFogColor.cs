/*
 * Copies fogColor into the scene's global fog colour once at Start, so later edits to the field
 * have no effect.
 */
using UnityEngine;


//====================================================================
//
// Gloabl Fog Color Control
//
//====================================================================


public class GlobalFogColor : MonoBehaviour {

    public Color fogColor;

    void Start () {
        RenderSettings.fogColor = fogColor;
    }

    void Update () {

    }

}
