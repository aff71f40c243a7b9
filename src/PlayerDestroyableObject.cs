using UnityEngine;

public class PlayerDestroyableObject : DestroyableObject
{
	//override base class methods
	//do the same things as for base class plus some Player class specific 

	override protected void Start ()
	{
		//call base Start
		base.Start ();
	}

	override public void TakeDamage (float damageCount)
	{
		//call base TakeDamage
		base.TakeDamage (damageCount);
	}

	/// <summary>
	/// The player is not destroyed. Instead the end menu opens, and health is refilled only when a
	/// replay succeeds.
	/// </summary>
	override public void DestroyObject ()
	{
		GameMenu.Instance.OnReplaySuccess += RestoreHealth;
		GameMenu.Instance.OnEnd(false, 0, 0, -1);
	}

	/// <summary>
	/// Firing the event lets listeners see the refilled health.
	/// </summary>
	public void RestoreHealth ()
	{
		currentHealth = maxHealth;
		FireHealthEvent ();
	}
}
