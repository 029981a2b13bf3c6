/*
 * Gathers every Light under the assigned group objects into one array, then flips each light's
 * enabled flag whenever the inherited switch toggles. IoSwitch.PropertyOverrides fills the array,
 * and IoSwitch.ToggleState calls PerformLightsInteraction.
 */
using UnityEngine;

public class IoLightswitch : IoSwitch {
	// Overrides for this class
	public GameObject[] affectedLightGroups;
	private Light[] affectedLights;
	public override void GetAffectedLights() {
		int lightTotal = 0;
		foreach(GameObject affectedLightGroup in affectedLightGroups) {
			lightTotal += affectedLightGroup.GetComponentsInChildren<Light>().Length;
		}
		affectedLights = new Light[lightTotal];
		// The index starts at -1 because it is pre-incremented, so the first light lands in slot
		// 0. The counting pass sized the array to match.
		int affectedLightsCounter = -1;
		foreach(GameObject lightgroup in affectedLightGroups) {
			Light[] childrenLights = lightgroup.GetComponentsInChildren<Light>();
			foreach(Light l in childrenLights) {
				affectedLights[++affectedLightsCounter] = l;
			}
		}
	}
	public override void PerformLightsInteraction() {
		if(affectedLights == null || affectedLights.Length <= 0) return;
		AllLightsToggle();
	}
	// Internal functions
	public void AllLightsOn() {
		foreach(Light l in affectedLights) {
			l.enabled = true;
		}
	}
	public void AllLightsOff() {
		foreach(Light l in affectedLights) {
			l.enabled = false;
		}
	}
	public void AllLightsToggle() {
		foreach(Light l in affectedLights) {
			l.enabled = !l.enabled;
		}
	}
}
