/*
 * A Player-tagged collider gains count health through negative damage, a sound plays and the
 * pickup removes itself.
 */
using UnityEngine;

public class Heal : MonoBehaviour
{
    public float count;
    public AudioClip collectSound;
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            col.GetComponent<PlayerDestroyableObject>().TakeDamage(-count);
            SoundPlayer.Instance.Play(collectSound);
            Destroy(gameObject);
        }
    }
}
