using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Weapon order must match the animator's weaponType values, because the selected index is passed
/// straight to the animator.
/// </summary>
public class Player : MonoBehaviour
{
	//weapons storage
	public Weapon[] weapons;
	//selected weapon ID
	private int currentWeaponID;

	//selected weapon getter
	public int CurrentWeaponID {
		get {
			return currentWeaponID;
		}
	}

	//selected weapon
	public Weapon CurrentWeapon {
		get {
			// The index is not range-checked here. An empty weapons array throws, and NextWeapon
			// and PrevWeapon keep the index within 0..Length-1 by wrapping.
			return weapons [currentWeaponID];
		}
	}

	//animator for playing animations
	private Animator animator;

	//reference to player spin bone to rotate it
	public Transform spineBone;

	//Awake is called when the script instance is being loaded.
	void Awake ()
	{
		//get the animator component in children gameobjects
		animator = GetComponentInChildren<Animator> ();
	}

	//Start is called just before any of the Update methods is called the first time.
	void Start ()
	{
		//call selectweapon method to select first weapon
		SelectWeapon (0);
	}

	//LateUpdate is called every frame, if the Behaviour is enabled.
	//It is called after all Update functions have been called.
	void LateUpdate ()
	{
		//rotate the player spine bone towards the crosshair
		spineBone.rotation = Quaternion.LookRotation (Camera.main.transform.forward, transform.up);
	}

	/// <summary>
	/// Firing runs before the shot point is re-aimed, so a shot fired this frame uses the aim from
	/// the previous frame.
	/// </summary>
	void Update ()
	{
		//if we have any weapon to fire
		if (CrossPlatformInputManager.GetButton ("Fire1") && CurrentWeapon) {
			//fire
			CurrentWeapon.Fire ();
		}

		//if scroll wheel moved up or next weapon button pressed
		if (CrossPlatformInputManager.GetAxis ("Mouse ScrollWheel") > 0f || CrossPlatformInputManager.GetButtonDown ("NextWeapon")) {
			NextWeapon ();
			Debug.Log ("NextWeapon");
		}
		// This is checked separately from the step above, so a frame with both a scroll-down and a
		// NextWeapon press steps forward and then back.
		if (CrossPlatformInputManager.GetAxis ("Mouse ScrollWheel") < 0f || CrossPlatformInputManager.GetButtonDown ("PrevWeapon")) {
			PrevWeapon ();
			Debug.Log ("PrevWeapon");
		}

		//if we have any weapon
		if (CurrentWeapon) {
			//rotate the weapon's shot point to the crosshair
			CurrentWeapon.shotPoint.LookAt (CrosshairPosition ());
		}
	}

	//method for selecting weapon with weapon ID
	public void SelectWeapon (int weaponID)
	{
		//deactivate current object
		CurrentWeapon.gameObject.SetActive (false);
		//select new weapon
		currentWeaponID = weaponID;
		//activate it
		CurrentWeapon.gameObject.SetActive (true);

		//select the weapon type for animator
		animator.SetInteger ("weaponType", currentWeaponID);
	}

	//method for going to the next weapon
	public void NextWeapon ()
	{
		// The old weapon is hidden before the index changes. With 3 weapons, index 2 wraps to 0.
		CurrentWeapon.gameObject.SetActive (false);
		//if ID is less than weapons count
		if (currentWeaponID < weapons.Length - 1) {
			//select next weapon
			currentWeaponID++;
		} else {
			//select the first weapon
			currentWeaponID = 0;
		}
		CurrentWeapon.gameObject.SetActive (true);
		animator.SetInteger ("weaponType", currentWeaponID);
	}

	//method for going to the previous weapon
	public void PrevWeapon ()
	{
		// With 3 weapons, index 0 wraps to 2.
		CurrentWeapon.gameObject.SetActive (false);
		//if ID greater than 0
		if (currentWeaponID > 0) {
			//select previous weapon
			currentWeaponID--;
		} else {
			//select the last weapon
			currentWeaponID = weapons.Length - 1;
		}
		CurrentWeapon.gameObject.SetActive (true);
		animator.SetInteger ("weaponType", currentWeaponID);
	}

	//calculate the position of crosshair for weapon shot point look at point
	Vector3 CrosshairPosition ()
	{
		// The aim point is whatever the camera's centre ray hits within 1000 units. With no hit,
		// it is a point 1000 units ahead, so the shot point always gets a target.
		RaycastHit hit;
		Vector3 crosshairPosition;
		//raycast from camera with custom length
		if (Physics.Raycast (Camera.main.transform.position, Camera.main.transform.forward, out hit, 1000.0f)) {
			//if ray hit something assign crosshair position to hit point
			crosshairPosition = hit.point;
		} else {
			//else assign crosshair position to the point far away from player
			crosshairPosition = Camera.main.transform.position + Camera.main.transform.forward * 1000.0f;
		}

		return crosshairPosition;
	}
}
