/*
 * Toggles ragdoll physics. On enables child colliders and dynamic rigidbodies with a small upward
 * push; off reverses this.
 */
using UnityEngine;

public class RagdollHelper:MonoBehaviour
{
    public void Switch(bool on)
    {
        var colliders = GetComponentsInChildren<Collider>();
        foreach (var col in colliders)
        {
            col.enabled = on;
        }
        // GetComponentsInChildren includes this object, so the root collider is set after the loop
        // to override it.
        GetComponent<Collider>().enabled = !on;
        var rigs = GetComponentsInChildren<Rigidbody>();
        foreach (var rig in rigs)
        {
            rig.isKinematic = !on;
            rig.useGravity = on;
            rig.velocity = Vector3.zero;

            rig.AddForce(Vector3.up, ForceMode.Impulse);
        }
    }
}
