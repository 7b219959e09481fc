/*
 * Moves an enemy straight toward the player-tagged object when it comes within aggroRange, and
 * logs a message when it bumps the player while in that state. The player transform is looked up
 * once in Start, so it must exist in the scene before this object starts.
 */
using UnityEngine;

public class EnemyBehavior : MonoBehaviour
{
    public float aggroRange = 3f;
    public float moveSpeed = 3f;

    private Animator crabAnimator;
    private Transform player; 
    private bool isAggressive;
    private bool hasCollidedWithPlayer;

    void Start()
    {
        // Find the player GameObject by its tag
        player = GameObject.FindGameObjectWithTag("Player").transform;
        crabAnimator = GetComponent<Animator>();
    }

    void Update()
    {
        // Check if the player is in aggro range
        if (Vector3.Distance(transform.position, player.position) < aggroRange)
        {
            // Set aggro state to true
            isAggressive = true;
        }
        else
        {
            isAggressive = false;
        }

        // Move towards the player if aggro state is true
        if (isAggressive)
        {
            // Normalizing gives a unit vector, so each step covers moveSpeed units per second
            // whatever the distance, and deltaTime keeps it frame-rate independent.
            Vector2 direction = (player.position - transform.position).normalized;
            transform.Translate(direction * moveSpeed * Time.deltaTime);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Check if the enemy collided with the player
        if (isAggressive && collision.gameObject.CompareTag("Player"))
        {
            Debug.Log("Enemy collided with the player!");
        }
    }
}
