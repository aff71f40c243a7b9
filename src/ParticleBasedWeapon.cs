using UnityEngine;

/// <summary>
/// Bullet speed is copied to the particle system only once, in Start, so later changes to
/// bulletSpeed do not reach the particles.
/// </summary>
public class ParticleBasedWeapon : Weapon
{
	//bullets speed
	public float bulletSpeed;
	//particle system
	public ParticleSystem ps;

	//audio to control
	AudioSource au;
	//private audio volume
	float audioVolume;

	//override base class methods

	override protected void Start ()
	{
		//call base Start
		base.Start ();
		//set bullets speed
		ps.startSpeed = bulletSpeed;
	}

	override protected void Update ()
	{
		base.Update ();
	}

	/// <summary>
	/// The particles play on every call, after the base weapon's own firing step.
	/// </summary>
	override public void Fire ()
	{
		//call base Fire method
		base.Fire ();
		//play particle system
		ps.Play ();
	}
}
