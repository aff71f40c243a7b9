using UnityEngine;

public class DestroyableObject : MonoBehaviour
{
    public float maxHealth;
    protected float currentHealth;
    public float liveTime;
    public GameObject destroyParticles;

    /// <summary>
    /// Raised with current and max health after each hit or heal.
    /// </summary>
    public virtual event System.Action<float, float> OnHealthChanged;
    public float CurrentHealth
    {
        get { return currentHealth; }
    }

    protected virtual void FireHealthEvent()
    {
        if (OnHealthChanged != null)
        {
            OnHealthChanged(currentHealth, maxHealth);
        }
    }
    // Use this for initialization
    protected virtual void Start()
    {
        currentHealth = maxHealth;
    }

    /// <summary>
    /// A negative amount heals. Health is not clamped to maxHealth here.
    /// </summary>
    public virtual void TakeDamage(float damageCount)
    {
        bool wasAlive = currentHealth > 0;
        currentHealth -= damageCount;
        // Death runs once: further hits before removal change health but kill nothing.
        if (wasAlive && currentHealth <= 0)
        {
            DestroyObject();
        }
        // Sent to the root so scripts anywhere on the character can react.
        transform.root.SendMessage("OnTakingDamage", SendMessageOptions.DontRequireReceiver);
        if (OnHealthChanged != null)
        {
            OnHealthChanged(currentHealth, maxHealth);
        }
    }

    public virtual void DestroyObject()
    {
        // Removal waits liveTime seconds so the death stays visible.
        Destroy(gameObject, liveTime);
        if (destroyParticles)
        {
            Instantiate(destroyParticles, transform.position, Quaternion.identity);
        }
        // Enemies count toward the kill goal and turn into a ragdoll. Enemy and AI scripts,
        // navigation, animator and health bar are removed so they stop driving the body.
        if (gameObject.CompareTag("Enemy"))
        {
            AchievementsManager.AddProgress("Killer", 1);
            AchievementsManager.AddXP(1);
            GameController.Instance.KillEnemy();
            GetComponent<RagdollHelper>().Switch(true);
            Destroy(GetComponent<Enemy>());
            Destroy(GetComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl>());
            Destroy(GetComponent<UnityEngine.NavMeshAgent>());
            Destroy(GetComponent<Animator>());
            Destroy(GetComponentInChildren<Healthbar>().gameObject);
        }
    }

    
}
