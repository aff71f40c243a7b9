using UnityEngine;

/// <summary>
/// Moves the character's Rigidbody relative to the camera; jumps only from the ground.
/// </summary>
public class CharacterControl : MonoBehaviour
{
    public float moveSpeed = 5f;
    public float jumpSpeed = 5f;
    Rigidbody rb;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    public void Move(Vector2 input, bool jump)
    {
        // The camera's axes are flattened so looking up or down does not slow the walk.
        Vector3 forward = Camera.main.transform.forward;
        Vector3 right = Camera.main.transform.right;
        forward.y = 0;
        right.y = 0;
        Vector3 velocity = (forward.normalized * input.y + right.normalized * input.x) * moveSpeed;
        velocity.y = rb.velocity.y;
        RaycastHit hit;
        // A short ray down from just above the feet finds the ground.
        if (jump && Physics.Raycast(transform.position + Vector3.up * 0.1f, Vector3.down, out hit, 0.2f))
        {
            velocity.y += jumpSpeed;
        }
        rb.velocity = velocity;
    }
}
