using UnityEngine;

/// <summary>
/// This guarantees GetComponent in Awake finds a CharacterControl.
/// </summary>
[RequireComponent(typeof (CharacterControl))]
public class CharacterUserControl : MonoBehaviour
{
	private CharacterControl chara;	// the character controller this user control works on
	private float h;				// the horizontal axis of the input
	private float v;				// the vertical axis of the input
	private	bool jump;				// whether the jump button is currently pressed

	//reference to player spin bone to rotate it
	public Transform spineBone;

	void Awake()
	{
		chara = GetComponent<CharacterControl>();
	}

	void Start ()
	{
		
	}

	void Update()
	{
	    // read inputs
	    h = Input.GetAxis("Horizontal");
	    v = Input.GetAxis("Vertical");
		
	    // implement jumping at the Update to gain responsibility
	    if (Input.GetButtonDown("Jump"))
	    {
		    // Jump is latched here so a press between physics steps is not lost.
		    jump = true;
	    }
	}

	//all physics calculations must be made at fixed update to prevent SteppyUp problem
	void FixedUpdate()
	{
	    // If several physics steps run in one frame, they reuse the last axes, but only the first
	    // step sees the jump before it is cleared.
	    chara.Move (new Vector2(h, v), jump);
		//we setting jump state here because jump dependence on inputs and we need to update it at update
		jump = false;
	}

	//LateUpdate is called every frame, if the Behaviour is enabled.
	//It is called after all Update functions have been called.
	void LateUpdate ()
	{
		//rotate the player spin bone towards the crosshair
		spineBone.rotation = Quaternion.LookRotation (Camera.main.transform.forward, transform.right);
	}
}
