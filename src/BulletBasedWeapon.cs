/*
 * When fired during GameState.Game, the weapon spawns a physics-driven Bullet at shotPoint, plays
 * the child AudioSource and passes its own damage to the bullet. The Weapon base class then runs
 * its own Fire logic whether or not CAN_FIRE allowed this shot.
 */
using UnityEngine;

public class BulletBasedWeapon : Weapon
{
    public float shotForce;
    public GameObject bulletPrefab;
    private AudioSource au;
    // Use this for initialization
    void Awake()
    {
        au = GetComponentInChildren<AudioSource>();
    }
    protected override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    protected override void Update()
    {
        if (GameMenu.Instance.state != GameState.Game)
        {
            return;
        }
        base.Update();
    }

    public override void Fire()
    {
        if (GameMenu.Instance.state != GameState.Game)
        {
            return;
        }
        if (CAN_FIRE)
        {
            InstantiateBullet();
            au.Play();
            
        }
        base.Fire();
    }

    void InstantiateBullet()
    {
        GameObject bullet = Instantiate(bulletPrefab, shotPoint.position, shotPoint.rotation);
        // VelocityChange adds shotForce as speed along shotPoint.forward directly, regardless of
        // the bullet's mass.
        bullet.GetComponent<Rigidbody>().AddForce(shotPoint.forward * shotForce, ForceMode.VelocityChange);
        bullet.GetComponent<Bullet>().damage = damage;
    }
}
