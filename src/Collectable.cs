/*
 * Handles a pickup when a Player-tagged collider touches this trigger: it advances the level's
 * collected count, asks LevelManager whether the finish line may open, plays feedback and removes
 * itself.
 */
using UnityEngine;

public class Collectable : MonoBehaviour
{
    public GameObject collectedEffect;

    public int collectableValue = 1;

    [SerializeField] private AudioSource collectSound;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            PlayerController player = other.GetComponent<PlayerController>();
            CollectableCounter collectableCounter = FindObjectOfType<CollectableCounter>();
            LevelManager levelManager = FindObjectOfType<LevelManager>();

            if (player != null && levelManager != null) {
                Debug.Log("collected");
                // The count must be bumped before CollectCollectable runs, because that call
                // compares collected against total.
                if (collectableCounter != null)
                    collectableCounter.DecreaseCollectableCount();
                levelManager.CollectCollectable();

                if(collectSound != null)
                {
                    Debug.Log("Playing collect sound");

                    collectSound.Play();
                }
            }

            // The effect spawns and the object is destroyed for any Player-tagged collider, even
            // when the counting branch above was skipped.
            if(collectedEffect != null)
            {
                Instantiate(collectedEffect, transform.position, Quaternion.identity);
            }
            Destroy(gameObject);
        }
    }
}
