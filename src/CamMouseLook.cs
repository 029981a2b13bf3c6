/*
 * Turns mouse movement into first-person look: horizontal motion yaws the root character around
 * world up, and vertical motion pitches this camera around its own right axis. Update handles the
 * sensitivity keys, frees the cursor on Cancel and recaptures it on left click, passes clicks to
 * PlayerControl while captured, and only then locks the cursor and runs MouseLook. mouseLook
 * accumulates smoothed steps, and its difference from previousMouseLook is the rotation applied
 * this frame.
 */
using UnityEngine;


//====================================================================
//
// Camera movement control
//
//====================================================================


public class CamMouseLook : MonoBehaviour
{

    public GameObject rootCharacter;
    public PlayerControl playerControl;
    Vector2 mouseLook = Vector2.zero;
    Vector2 previousMouseLook = Vector2.zero;
    public float sensitivity = 1.0f;
    public float smoothing = 1.5f;
    Vector2 smoothV; // interpolated movement per step ("frame")
    bool is_mouseCaught = true;

    void Start ()
    {
        // With no rootCharacter set, the parent is used, so a camera with no parent needs
        // rootCharacter assigned or transform.parent throws here.
        if (rootCharacter == null) {
           rootCharacter = transform.parent.gameObject;
           Debug.Log("No rootCharacter specified in " + this.name + ", using parent.");
        }
    }

    void Update ()
    {
        // The rate is 0.1 per frame while held, so it depends on frame rate; sensitivity stays
        // within 0.1 to 15.
        if ( Input.GetButton("SensUp") ) {
            sensitivity += 0.1f;
            sensitivity = Mathf.Min(sensitivity, 15);
        }
        if ( Input.GetButton("SensDown") ) {
            sensitivity -= 0.1f;
            sensitivity = Mathf.Max(sensitivity, 0.1f);
        }

        if ( Input.GetButton("Cancel") ) {
            is_mouseCaught = false;
            Cursor.lockState = CursorLockMode.None;
        }
        // The left click that recaptures the mouse is also passed on as click 0 below in the same
        // frame, because is_mouseCaught is already true by then.
        if ( Input.GetMouseButtonDown(0) ) {
            if (!is_mouseCaught) {
                is_mouseCaught = true;
            }
        }

        if ( is_mouseCaught && Input.GetMouseButtonDown(1)) {
            playerControl.receiveClick(1);
        }
        if ( is_mouseCaught && Input.GetMouseButtonDown(0)) {
            playerControl.receiveClick(0);
        }

        if (is_mouseCaught) {
            Cursor.lockState = CursorLockMode.Locked;
            MouseLook();
        }
    }

    void MouseLook ()
    {
        Vector2 mouseDelta = new Vector2(Input.GetAxisRaw("Mouse X"), Input.GetAxisRaw("Mouse Y"));
        // Scaling by sensitivity*smoothing and then lerping by 1/smoothing eases toward the
        // target. With sensitivity 1, smoothing 1.5 and a steady raw delta of 2, the target is 3
        // and smoothV goes 2, then 2.67, and approaches 3.
        mouseDelta = Vector2.Scale(mouseDelta, new Vector2(sensitivity*smoothing, sensitivity*smoothing));
        smoothV.x = Mathf.Lerp(smoothV.x, mouseDelta.x, 1f / smoothing);
        smoothV.y = Mathf.Lerp(smoothV.y, mouseDelta.y, 1f / smoothing);
        mouseLook += smoothV;
        // Because previousMouseLook is last frame's mouseLook, dif is this frame's smoothed step.
        Vector2 dif = mouseLook - previousMouseLook;
        rootCharacter.transform.RotateAround(rootCharacter.transform.position, Vector3.up, dif.x);
        // The sign is flipped because in Unity a positive rotation about right tilts the view
        // down, so moving the mouse up looks up.
        transform.RotateAround(transform.position, transform.right, -dif.y);
        // eulerAngles.x is reported in 0 to 360. The range 80 to 90 is nearly straight down and
        // 270 to 280 is nearly straight up, so a step landing there is undone. This keeps pitch
        // within about 80 degrees of level.
        if ( (transform.eulerAngles.x > 80 && transform.eulerAngles.x < 90) || (transform.eulerAngles.x > 270 && transform.eulerAngles.x < 280) ) {
            transform.RotateAround(transform.position, transform.right, dif.y);
        }
        previousMouseLook = mouseLook;
    }
}
