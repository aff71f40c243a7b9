/*
 * On its first trigger contact, the bullet damages each DestroyableObject whose collider lies
 * within damageRadius on hitMask layers, spawns hit particles and removes itself; if nothing is
 * hit, it expires after liveTime seconds.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float damage;
    public float damageRadius;
    public float liveTime;
    public ParticleSystem hitParticles;
    public LayerMask hitMask;
    // Use this for initialization
    void Start()
    {
        Destroy(gameObject, liveTime);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider col)
    {
        // Each collider in range counts on its own, so a target with several colliders inside the
        // sphere takes damage once per collider.
        Collider[] cols = Physics.OverlapSphere(transform.position, damageRadius, hitMask.value);
        foreach (Collider colObj in cols)
        {
            DestroyableObject dObj = colObj.gameObject.GetComponentInParent<DestroyableObject>();
            if(dObj != null)
            {
                dObj.TakeDamage(damage);
            }
        }

        ParticleSystem particles = Instantiate(hitParticles, transform.position, transform.rotation);
        Destroy(particles.gameObject, particles.duration);
        Destroy(gameObject);
    }
}
