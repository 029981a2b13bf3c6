/*
 * Produces a flicker multiplier that alternates between on and off states of random length and
 * eases toward 1 or 0 within each. This class only stores it in multipler and does not apply it to
 * _light.
 */
using UnityEngine;
using System;
using NormeTia;

public class LightFlickerSoft : MonoBehaviour
{
	public float maxOnTime = 0.2f;
	public float minOnTime = 0.02f;
	public float maxOffTime = 0.2f;
	public float minOffTime = 0.02f;
	public float transitionTime = 0.2f;
	public bool isOn = true;
	
	public Light _light;
	public bool doFlicker;
	public float stateDuration;
	private float intensityTarget;
	private float intensityNow;
	private float counter;
	public float multipler;

	// Use this for initialization
	void Start()
	{
		_light = GetComponent<Light>();
		stateDuration = 0;
		counter = 0;
	}
	
	// Update is called once per frame
	void Update()
	{
		if(true == doFlicker) {
			Flicker();
		}
		else {
			multipler = 1;
		}
	}
	
	void Flicker() {
		// On the frame a state expires, it flips without easing, and counter restarts from zero.
		if(0 >= stateDuration) {
			counter = 0;
			isOn = !isOn;
			// Got this far = new state, reset duration
			if(true == isOn) {
				stateDuration = UnityEngine.Random.Range(minOnTime, maxOnTime);
				intensityTarget = 1;
			}
			else {
				stateDuration = UnityEngine.Random.Range(minOffTime, maxOffTime);
				intensityTarget = 0;			
			}
		}
		else {
			stateDuration-= Time.deltaTime;
			counter+=Time.deltaTime;
			// Lerp clamps counter/transitionTime to 1, so the target is reached after
			// transitionTime seconds. For example, with 0.2 and counter 0.1, multipler moves
			// halfway from its current value.
			multipler = Mathf.Lerp(multipler, intensityTarget, counter/transitionTime);
		}
	}
}
