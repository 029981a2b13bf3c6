using UnityEngine;

public class InvBattery : InventoryItem {
	// Battery fields
	private static float defaultChargeInit = 1f;
	private static float defaultDrainPerMin = 2f;
	/// <summary>
	/// Loaded from Resources for every battery created.
	/// </summary>
	private GameObject iconPrefab = Resources.Load("UI/IconBattery") as GameObject;
	// Battery variables
	public float chargeMax;
	public float charge = 1;
	public float drainPerMinute = 1;// How fast the battery empties

	// Constructors, for each complete & partial instantiation
	public InvBattery() { // instantiate battery with defaults
		Boilerplate();
		// charge starts at 1, so this default never applies in this constructor.
		if(charge < 0) charge = defaultChargeInit;
		if(chargeMax <= 0) chargeMax = defaultChargeInit;
		if(drainPerMinute <= 0) drainPerMinute = defaultDrainPerMin;
		ClampCharge();
	}
	public InvBattery(float _charge) { // give it initial charge, get default drain & chargeMax
		Boilerplate();

		// Negative charge falls back to the default of 1; zero is kept as an empty battery.
		if(_charge < 0) charge = defaultChargeInit;
		else charge = _charge;
		// chargeMax starts at 0, so every constructor without _chargeMax ends up with a max of 1.
		if(chargeMax <= 0) chargeMax = defaultChargeInit;
		if(drainPerMinute <= 0) drainPerMinute = defaultDrainPerMin;
		ClampCharge();
	}
	public InvBattery(float _charge, float _chargeMax) { // give initial charge and chargeMax; get default drain
		Boilerplate();

		if(_charge < 0) charge = defaultChargeInit;
		else charge = _charge;
		if(_chargeMax <= 0) chargeMax = defaultChargeInit;
		else chargeMax = _chargeMax;
		if(drainPerMinute <= 0) drainPerMinute = defaultDrainPerMin;
		ClampCharge();
	}
	
	public InvBattery(float _charge, float _chargeMax, float _drainPerMinute) { // give full custom data
		Boilerplate();

		if(_charge < 0) charge = defaultChargeInit;
		else charge = _charge;
		if(_chargeMax <= 0) chargeMax = defaultChargeInit;
		else chargeMax = _chargeMax;
		if(_drainPerMinute <= 0) drainPerMinute = defaultDrainPerMin;
		else drainPerMinute = _drainPerMinute;

		// Clamping last means a charge above max is cut down, e.g. charge 3 with max 2 ends at 2.
		ClampCharge();
	}
	public override void Boilerplate() {
		// Do any once-only default settings
		AssignId();
		CreateSubitemList();
		type = ItemType.battery;
		name = "Battery";
		description = "A flashlight battery";
		icon = iconPrefab;
	}
	public void ClampCharge() {
		// If charge exceeds max, lower charge to max
		if(charge > chargeMax) charge = chargeMax;
	}
	public void InitCharge(float c) {
		// Sets max charge, and instantly charges up battery
		chargeMax = c;
		charge = chargeMax;
		ClampCharge();
	}
	public void InitDrainPerMinute(float d) {
		drainPerMinute = d;
	}
	public bool DoDrain(float time) {
		if(charge <= 0) { charge = 0; return false; } // Stop draining at 0
		// Else, if greater than 0...
		charge = charge - ((drainPerMinute/60) * time); // time in Seconds
		return true;
	}
	public float GetCharge() {
		return charge;
	}
	public float GetChargeMax() {
		return chargeMax;
	}
	public float GetDrainPerMinute() {
		return drainPerMinute;
	}
} //class InvBattery ends
