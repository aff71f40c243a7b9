using UnityEngine;

/// <summary>
/// Base of the player's weapons. Fire takes a shot only when CAN_FIRE; it stays false until
/// Update has counted the delay down.
/// </summary>
public class Weapon : MonoBehaviour
{
    public float damage;
    public Transform shotPoint;
    //seconds between shots
    public float delay;
    protected bool CAN_FIRE = true;
    float reload;

    protected virtual void Start()
    {
        CAN_FIRE = true;
    }

    protected virtual void Update()
    {
        if (!CAN_FIRE)
        {
            reload -= Time.deltaTime;
            CAN_FIRE = reload <= 0;
        }
    }

    public virtual void Fire()
    {
        if (CAN_FIRE)
        {
            CAN_FIRE = false;
            reload = delay;
        }
    }
}
