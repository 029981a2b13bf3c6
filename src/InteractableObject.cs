/*
 * Base component for objects the player can interact with. Start records the starting parent and
 * local pose for RevertTransform, gets the shared highlight material, and gathers child colliders,
 * rigidbodies and renderers. Each frame, Update counts a requested interaction, runs
 * PerformInteraction, and re-checks the highlight only when player attention changed or an
 * interaction ran. The highlight check swaps renderers between their default and highlight
 * materials and asks PlayerControl to show the label. Subclasses plug in through the virtual
 * hooks.
 */
using UnityEngine;


//====================================================================
//
// Ineractable world object generic component
//
//====================================================================


public class InteractableObject : MonoBehaviour {

    public int sizeLevel;

    public InteractableGlobals globals;
    public PlayerControl playerControl;

    public bool allowInteraction = true;
    public bool hasChanges = false; // highlight state checked for change in update
    public InteractionObjectKind kind = InteractionObjectKind.door;
    public bool doInteraction = false;
    public int maxInteractions = 0;
    public int interactionCount = 0;
    public Transform parent;
    public Transform parentOnStart;
    public Vector3 localPosOnStart;
    public Vector3 localScaleOnStart;
    public Quaternion localRotationOnStart;

    public InventoryItem inventoryItem;
    public string InventoryItemName;

    public Animator animator;
    Collider[] colliders;
    Rigidbody[] rigidbodies;

    /// <summary>
    /// Because this is static, the first instance that finds it sets the highlight material for all
    /// instances.
    /// </summary>
    static public Material highlightMaterial;
    Renderer[] renderers;
    Material[] materials;
    Material[] defaultMaterials;

    public string labelText;

    public bool hasPlayerAttention = false;
    bool hadPlayerAttention;

    public float closeupScalingMulti;
    public bool isCloseup;


    // Use this for initialization
    public void Start () {

        parentOnStart      = gameObject.transform.parent;
        localPosOnStart    = transform.localPosition;
        localRotationOnStart = transform.localRotation;
        localScaleOnStart  = transform.localScale;

        parent = parentOnStart;

        if (highlightMaterial == null) {
            // If no InteractableGlobals is returned, the null-conditional gives null, which is
            // logged below.
            highlightMaterial = NormeTia.Helpers.FindComponentInParentHierarchy<InteractableGlobals>(gameObject)?.highlightMaterial;
        }
        if (highlightMaterial == null) {
            Debug.Log("Could not find <InteractableGlobals> component in hierarchy of " + name);
        }

        // Overrides run before the maxInteractions default and the label lookup, so subclasses can
        // set those fields and still get the defaults.
        PropertyOverrides();

        // Zero means unset and becomes 1. A negative value never hits the cap, because the check
        // in Update requires maxInteractions >= 0.
        if (maxInteractions == 0) {
            maxInteractions = 1;
            Debug.Log("No maxInteractions set in " + name + ", setting to 1.");
        }

        if (kind == InteractionObjectKind.pickup && string.IsNullOrEmpty(labelText)) {
            GetLabelFromInventoryItem();
        }

        colliders = GetComponentsInChildren<Collider>();
        rigidbodies = GetComponentsInChildren<Rigidbody>();
        if (animator == null) {
            animator = GetComponent<Animator>();
        }
        renderers = GetComponentsInChildren<Renderer>();
        if (renderers == null) {
            Debug.LogWarning("no _renderers set in " + name + "!");
        }

        materials = new Material[renderers.Length];
        defaultMaterials = new Material[renderers.Length];
        for(int d=0;d<renderers.Length;d++) {
            // Only each renderer's first shared material is recorded and later swapped. Using
            // sharedMaterial avoids creating per-object material copies.
            defaultMaterials[d] = renderers[d].sharedMaterial;
        }
        for(int i=0;i<renderers.Length;i++) {
            materials[i] = renderers[i].sharedMaterial;
        }
    }
	
	// Update is called once per frame
    public virtual void Update () {

        // detect change
        if (hasPlayerAttention != hadPlayerAttention) {
            // Attention is compared with the value saved at the end of the previous Update.
            hasChanges = true;
        }


        // allow interact logics run once per frame before updates
        if (allowInteraction && doInteraction) {

            interactionCount += 1;

            // The cap check comes before PerformInteraction, so the last allowed interaction still
            // runs. With a cap of 3, interactions 1 to 3 run and allowInteraction is false after
            // the third.
            if (interactionCount >= maxInteractions && maxInteractions >= 0) {
                Debug.Log("Max number of interactions reached in " + name);
                allowInteraction = false;
            }
            // While allowed, this runs every frame until doInteraction is cleared. The base
            // version clears it, so overrides have to clear it too.
            PerformInteraction();
            hasChanges = true;
        }

        // do things only on state change
        if (hasChanges) {
            HighlightCheck();
            hasChanges = false;
        }

        hadPlayerAttention = hasPlayerAttention;

    }


    //===================================================
    // Logic
    //===================================================

    public virtual void HighlightCheck () {
        // The two conditions are complementary, so exactly one branch runs. A close-up object is
        // never highlighted.
        if ( ! hasPlayerAttention || isCloseup) {
            ResetMaterials(); //reset to default when losing player attention
        }
        if (hasPlayerAttention && ! isCloseup) {
            AssignHighlightMaterial();
            // The label is requested only when the highlight state is re-checked, not every frame.
            DisplayLabel(labelText);
        }
    }
	
    public int getSizeLevel(){
        return sizeLevel;
    }
    public void IncreaseSizeLevel(){
        sizeLevel ++;    
    }

    public void DecreaseSizeLevel(){
        sizeLevel --;
    }

    public void RevertTransform () {
        // After reparenting, the local values are overwritten, so the object ends in its starting
        // local pose under its starting parent.
        transform.SetParent(parentOnStart);
        transform.localPosition = localPosOnStart;
        transform.localRotation = localRotationOnStart;
        transform.localScale = localScaleOnStart;
    }

    public void TurnOnColliders (bool enabled) {
        foreach (Collider col in colliders) {
            col.enabled = enabled;
        }
    }
    public void TurnOnRigidbodies (bool enabled) {
        foreach (Rigidbody rb in rigidbodies) {
            // Enabling makes the bodies non-kinematic so physics moves them, and disabling makes
            // them kinematic.
            rb.isKinematic = !enabled;
        }
    }

    void ResetMaterials () {
        for(int i=0;i<renderers.Length;i++) {
            renderers[i].sharedMaterial = defaultMaterials[i];
        }
    }

    void AssignHighlightMaterial () {
        for(int i=0;i<renderers.Length;i++) {
            // All renderers get the shared highlight material, which is null if Start did not find
            // one.
            renderers[i].sharedMaterial = highlightMaterial;
        }
    }

    public virtual void DisplayLabel (string text) {
        if (playerControl == null) { return; }

        playerControl.RequestItemText(text);
    }

    public virtual void GetLabelFromInventoryItem () {
        if (inventoryItem == null) {
            Debug.Log("No InventoryItem component found in " + name + ", skipping trying to get label from it.");
            return;
        }
        // The label is taken from the item only when the item's name is non-empty. Otherwise
        // labelText stays as it was.
        if ( ! string.IsNullOrEmpty(inventoryItem.name)) {
            labelText = inventoryItem.name;
            InventoryItemName = labelText; //just for debugging
        }
    }

    //to override in child classes
    public virtual void PropertyOverrides () {}

    //to override in child classes
    public virtual void PerformInteraction () {
        // Clearing the flag limits each request to one interaction.
        doInteraction = false;
    }

    //to override in child classes
    public virtual void ToggleState () {}


    //===================================================
    // custom behaviour enums
    //===================================================

    public enum InteractionObjectKind { door, knob, button, switcher, dial, pickup }

}
