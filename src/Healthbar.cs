/*
 * Fills an Image with the health ratio of a DestroyableObject, found under the same root if none
 * is assigned, and follows the health event through enable, disable and destroy. An in-world bar
 * turns to face the main camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class Healthbar : MonoBehaviour
{
    public Image healthbar;
    public bool inWorld;
    public DestroyableObject dObj;

    private void Awake()
    {
        if(dObj == null)
        {
            // Awake runs before OnEnable, so the object is found before OnEnable subscribes.
            dObj = transform.root.GetComponentInChildren<DestroyableObject>();
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        if (dObj != null)
        {
            // OnEnable has subscribed already; removing first keeps one subscription.
            dObj.OnHealthChanged -= UpdateHealthBar;
            dObj.OnHealthChanged += UpdateHealthBar;
        }
    }

    private void FixedUpdate()
    {
        if (inWorld)
        {
            transform.LookAt(Camera.main.transform.position);
        }
    }

    private void OnEnable()
    {
        if (dObj != null)
        {
            dObj.OnHealthChanged += UpdateHealthBar;
        }
    }

    private void OnDisable()
    {
        if (dObj != null)
        {
            dObj.OnHealthChanged -= UpdateHealthBar;
        }
    }

    private void OnDestroy()
    {
        if (dObj != null)
        {
            dObj.OnHealthChanged -= UpdateHealthBar;
        }
    }

    public void UpdateHealthBar(float currentHP, float maxHP)
    {
        // 25 of 100 gives 0.25; Image clamps fillAmount to 0..1, so overheal shows as full and
        // negative health as empty.
        healthbar.fillAmount = currentHP / maxHP;
    }
}
