/*
 * Randomly flickers a Light while doFlicker is set: each frame Flicker counts stateDuration down
 * by frame time and, once it reaches zero, flips isOn, switches the light and draws a new random
 * duration.
 */
using UnityEngine;
using UnityEngine.UI;

public class LightFlicker : MonoBehaviour
{
    public float maxOnTime;
    public float minOnTime;
    public float maxOffTime;
    public float minOffTime;
    public Light _light;
    public bool doFlicker = false;
    public float stateDuration;
    public bool isOn = true;

    private void Start()
    {
        _light = GetComponent<Light>();
        // Starting at zero makes the first flickering frame switch state at once.
        stateDuration = 0f;
        Debug.Log("Flicker enabled");
    }
    // Update is called once per frame
    private void Update()
    {
        if (doFlicker)
        {
            Flicker();
        }
    }

    private void Flicker()
    {
        if (stateDuration <= 0)
        {
            isOn = !isOn;
            // When isOn becomes true the light is disabled for an off duration; when it becomes
            // false the light is enabled for an on duration.
            if (isOn)
            {
                stateDuration = Random.Range(minOffTime, maxOffTime);
                _light.enabled = false;
            }
            else
            {
                stateDuration = Random.Range(minOnTime, maxOnTime);
                _light.enabled = true;
            }
        }
        else
        {
            // Any amount this drops below zero is discarded, because the next duration replaces it
            // rather than adding to it.
            stateDuration -= Time.deltaTime;
        }
    }
}
