/*
 * Drives a flashlight Light from a battery held in the player's inventory. Update finds the
 * flashlight item and its battery, runs random soft flicker, fires one-off flickers as charge
 * falls, sets intensity from charge and the flicker multiplier, tints the colour between empty and
 * full, and handles the toggle and battery-swap buttons. FixedUpdate drains the battery while the
 * light is lit and switches it off when draining fails or there is no battery. A LightFlickerSoft
 * on the same object supplies the multiplier while its doFlicker flag is set.
 */
using System;
using UnityEngine;


//====================================================================
//
// Simple lantern/flashlight/smallarea light control
//
//====================================================================


public class FlashlightControl : MonoBehaviour {

    public PlayerControl playercontrol;
    public Light flashlight;
    public bool isOn = true;
    public float intensityFull = 0.55f;
    public Color colorFull;
    public Color colorEmpty;
    Color colorCurrent;
    /// <summary>
    /// This keeps the flicker component's last multiplier. It is only refreshed inside the random
    /// flicker block, so it holds its value while that block is skipped.
    /// </summary>
    float multipler = 1.0f;

    public InvFlashlight flashlightItem;
    public InvBattery batteryItem;

    LightFlickerSoft flickerer;

    public bool allowRandomFlicker = true;
    public float FlickerIntervalMax = 10f;
    public float FlickerIntervalMin = 3f;
    public float FlickerDurationMin = 1f;
    public float FlickerDurationMax = 2f;
    bool isFlickering;
    float flickerIntervalCounter;
    float flickerFlickeringCounter;
    bool flickeredWarning1;
    bool flickeredWarning2;


    void Start () {
        if (flashlight == null) {
            flashlight = GetComponent<Light>();
        }
        if (flickerer == null) {
            flickerer = GetComponent<LightFlickerSoft>();
        }
        if (flickerer == null) {
            Debug.LogWarning("flickerer not found in " + name);
        }
        if (playercontrol == null) {
            Debug.LogError("playercontrol not found in " + name);
        }

        // The light starts off and the player has to toggle it on.
        SwitchOff();

        // The first random flicker waits a random delay, between 3 and 10 seconds with the
        // defaults.
        flickerIntervalCounter = UnityEngine.Random.Range(FlickerIntervalMin, FlickerIntervalMax);
    }

    void Update () {

        // The flashlight is the one the player's inventory holds.
        if (flashlightItem == null && playercontrol != null) {
            // Until the inventory slot holds a flashlight, Update returns early below, and
            // FixedUpdate keeps the light off because batteryItem stays null.
            flashlightItem = playercontrol.inventory.flashlightSlot;
        }

        if (flashlightItem != null) {
            // The battery is looked up each frame until one is found. After that, the stored
            // reference is kept.
            if (batteryItem == null) {
                CheckForFlashlightBattery();
            }
        } else {
            return;
        }

        if (batteryItem == null) {
            SwitchOff();
            return;
        }

        float charge = batteryItem.GetCharge();
        float maxCharge = batteryItem.GetChargeMax();

        if (allowRandomFlicker && isOn && flickerer != null) {

            // The interval only counts down while the light is on and random flicker is allowed.
            flickerIntervalCounter -= Time.deltaTime;

            if ( ! isFlickering && flickerIntervalCounter <= 0 ) {
                // The flicker length is drawn fresh each time, between 1 and 2 seconds with the
                // defaults.
                flickerFlickeringCounter = UnityEngine.Random.Range(FlickerDurationMin, FlickerDurationMax);
                isFlickering = true;
            }

            if (isFlickering) {

                flickerFlickeringCounter -= Time.deltaTime;

                flickerer.doFlicker = true;

                if (flickerFlickeringCounter <= 0) {
                    // When the flicker ends, a new random interval is drawn, so flickers repeat
                    // for as long as the light stays on.
                    flickerIntervalCounter = UnityEngine.Random.Range(FlickerIntervalMin, FlickerIntervalMax);
                    flickerer.doFlicker = false;
                    flashlight.enabled = true;
                    isFlickering = false;
                }
            }

            // Intensity below follows the flicker component's multiplier for every frame this
            // block runs.
            multipler = flickerer.multipler;
        }

        // Each warning fires once. They compare charge/maxCharge with 0.66 and 0.33. If charge
        // starts below a third, both fire in the same frame and the 2 second flicker wins.
        if ( ! flickeredWarning1 && charge / maxCharge <= 0.66f) {
            Debug.Log("Charge at 66%");
            // FlickerNow only sets the counters. The flicker plays through the block above on
            // later frames, so it waits until the light is on and random flicker is allowed.
            FlickerNow(1f);
            flickeredWarning1 = true;
        }
        if ( ! flickeredWarning2 && charge / maxCharge <= 0.33f) {
            Debug.Log("Charge at 33%");
            FlickerNow(2f);
            flickeredWarning2 = true;
        }

        if (isOn) {
            // Raw charge is used here, not the fraction. For example, 0.55 × charge 0.5 ×
            // multiplier 1 gives 0.275. Intensity is left alone while the light is off.
            flashlight.intensity = intensityFull * charge * multipler;
        }
        // Color.Lerp clamps its fraction to 0 to 1, so half charge gives the colour midway between
        // empty and full.
        flashlight.color = Color.Lerp(colorEmpty, colorFull, charge / maxCharge);

        if (Input.GetButtonDown("Flashlight") && playercontrol != null) {
            Toggle();
        }

        // The swap is allowed only when raw charge is at most 0.95. The old battery reference is
        // simply dropped.
        if (Input.GetButtonDown("Battery") && batteryItem.GetCharge() <= 0.95f ) {
            if (playercontrol != null) {
                InvBattery requestBattery = playercontrol.inventory.TakeOutBattery();
                if (requestBattery != null) {
                    ReplaceCurrentBattery(requestBattery);
                } else {
                    Debug.Log("New battery requested, none found.");
                }
            }
        }

    }

    public float GetCharge () {
        // The reported charge dips along with the flicker because it includes the multiplier.
        return batteryItem.GetCharge() * multipler;
    }

    public Color GetColor () {
        return flashlight.color;
    }

    bool CheckForFlashlightBattery () {
        // This returns whether the flashlight item currently has a battery and stores it either
        // way.
        batteryItem = flashlightItem.GetBattery();
        if (batteryItem != null) {
            return true;
        }
        return false;
    }

    void DiscardCurrentBattery () {
        batteryItem = null;
    }

    void ReplaceCurrentBattery (InvBattery newBattery) {
        // A null battery is ignored, so the current one is kept.
        if (newBattery == null) {
            return;
        }
        DiscardCurrentBattery();
        batteryItem = newBattery;
    }

    void Toggle () {
        isOn = ! isOn;
        flashlight.enabled = isOn;
    }
    void SwitchOff () {
        isOn = false;
        flashlight.enabled = isOn;
    }
    void SwitchOn () {
        isOn = true;
        flashlight.enabled = isOn;
    }

    void FixedUpdate () {
        if (isOn && batteryItem != null) {
            // Inside FixedUpdate, Time.deltaTime gives the fixed step, so the drain is per physics
            // step. A false result from DoDrain switches the light off.
            if ( ! batteryItem.DoDrain(Time.deltaTime) ) {
                SwitchOff();
            }
        } else {
            // While the light is off or has no battery, it is switched off again on every fixed
            // step, which keeps it disabled.
            SwitchOff();
        }
    }

    void FlickerNow (float duration) {
        if (flickerer == null) {
            Debug.LogWarning("FlickerNow called in " + name + ", but no flickerer present!");
            return;
        }
        isFlickering = true;
        // The interval is zeroed so that a fresh random interval is drawn when this flicker ends.
        flickerIntervalCounter = 0;
        flickerFlickeringCounter = duration;
    }
}
