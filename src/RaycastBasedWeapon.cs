/*
 * A hitscan weapon. Firing casts a ray from shotPoint up to 1000 units, damages a
 * DestroyableObject it hits and spawns blood, or else spawns an impact effect; each effect is
 * destroyed after 0.1 seconds.
 */
using UnityEngine;

public class RaycastBasedWeapon : Weapon
{
    public ParticleSystem ps;
    public ParticleSystem bloodps;
    public ParticleSystem shotPs;

    AudioSource au;
    Ray ray;
    RaycastHit hit;
    LayerMask hitMask;

    void Awake()
    {
        au = GetComponentInChildren<AudioSource>();
    }
    protected override void Start()
    {
        base.Start();
    }
    protected override void Update()
    {
        // Outside the Game state the base update is skipped, freezing the weapon.
        if (GameMenu.Instance.state != GameState.Game)return;
        base.Update();
    }
    public override void Fire()
    {
        if(GameMenu.Instance.state != GameState.Game)return;
        // The ray, sound and muzzle effect run only when CAN_FIRE is set, but base.Fire is still
        // called afterwards.
        if(CAN_FIRE)
        {
            Raycast();
            au.Play();
            shotPs.Play();
        }

        base.Fire();
    }
    void Raycast()
    {
        // Ray normalizes its direction, so the range comes from the 1000 passed to
        // Physics.Raycast.
        ray = new Ray(shotPoint.position, shotPoint.forward * 1000);

        if (Physics.Raycast(ray, out hit, 1000))
        {
            // Only the hit collider's own object is searched, so a DestroyableObject on a parent
            // is not found.
            DestroyableObject obj = hit.collider.GetComponent<DestroyableObject>();
            if (obj != null)
            {
                obj.TakeDamage(damage);
                ParticleSystem effect = Instantiate(bloodps, hit.point, Quaternion.identity);
                Destroy(effect.gameObject, 0.1f);
            }
            else
            {
                ParticleSystem effect = Instantiate(ps, hit.point, Quaternion.identity);
                Destroy(effect.gameObject, 0.1f);
            }
            
        }

    }
}
