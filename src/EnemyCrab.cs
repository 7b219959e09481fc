/*
 * Runs a crab enemy with three modes chosen each frame from its distance to the player: chase
 * inside aggroRange, stop and play the attack animation inside attackRange, and otherwise patrol
 * back and forth on a timer. Facing is set by the sign of the x scale, and moveSpeed is
 * overwritten per mode. Touching the player while aggressive calls Hit on the assigned
 * playerDamageable.
 */
using UnityEngine;

public class EnemyCrab : MonoBehaviour
{
    public float moveSpeed = 2f;
    private bool isMovingRight = true;
    public float boundaryVal = 5f;
    public float scaleFactor = 13f;
    private Animator crabAnimator;
    private float currentTime;
    private float walkTime = 6f;
    public float attackRange = 5f;
    public float aggroRange = 10f;
    public int damageAmount = 1; 
    private Transform player; 
    private bool isAggressive;
    private bool isAttacking;
    private bool hasCollidedWithPlayer;
    public Damageable playerDamageable;
    Damageable damageable;
    [SerializeField]
    private AudioSource snippingSoundEffect;
    [SerializeField]
    private AudioSource walkingSoundEffect;

    void Start()
    {
        walkingSoundEffect.Play();
        crabAnimator = GetComponent<Animator>();
        player = GameObject.FindGameObjectWithTag("Player").transform;

        // Check if the animator component is not assigned
        if (crabAnimator == null)
        {
            Debug.LogError("Animator component not found on the crab GameObject.");
        }

        // Starting the clock full means the patrol begins in its rightward half.
        currentTime = walkTime;
    }

    void Update()
    {
        // Check if the player is in aggro range
        float playerDistance = Vector2.Distance(transform.position, player.position);
        // With the defaults (attackRange 5, aggroRange 10), a distance of 7 chases, 12 calms down
        // and 3 attacks.
        if (playerDistance < aggroRange && playerDistance > attackRange)
        {
            // Set aggro state to true
            isAggressive = true;
            isAttacking = false;
        }
        else if(playerDistance > aggroRange && playerDistance > attackRange)
        {
            isAggressive = false; 
            isAttacking = false;
        }
        else if(playerDistance < attackRange)
        {
            // isAggressive is not cleared here, so the collision damage check still sees the crab
            // as aggressive if it was chasing before.
            isAttacking = true;
        }

        // Move towards the player if aggro state is true
        if (isAggressive && !isAttacking)
        {
            crabAnimator.SetBool("IsAttacking", false);
            moveSpeed = 5f;
            // Calculate the direction from the crab to the player
            Vector3 direction = player.position - transform.position;

            // Determine the horizontal direction based on the x component of the direction vector
            if (direction.x > 0)
            {
                // Positive x scale faces right and negative faces left, with the magnitude kept at
                // scaleFactor.
                transform.localScale = new Vector3(scaleFactor, scaleFactor, 1);
            }
            else if (direction.x < 0)
            {
                transform.localScale = new Vector3(-scaleFactor, scaleFactor, 1);
            }

            // Move towards the player
            Vector2 moveDirection = (player.position - transform.position).normalized;
            transform.Translate(moveDirection * moveSpeed * Time.deltaTime);
        }
        else if(isAttacking)
        {
            moveSpeed = 0f;
            crabAnimator.SetBool("IsAttacking", true);
        }
        else
        {
            crabAnimator.SetBool("IsAttacking", false);
            moveSpeed = 2f;
            // The patrol clock counts down from walkTime, and the direction chosen below takes
            // effect on the next frame's move.
            currentTime -= Time.deltaTime;
            if (isMovingRight)
            {
                transform.Translate(Vector3.right * moveSpeed * Time.deltaTime);
                transform.localScale = new Vector3(scaleFactor, scaleFactor, 1);
            }
            else
            {
                transform.Translate(Vector3.left * moveSpeed * Time.deltaTime);
                transform.localScale = new Vector3(-scaleFactor, scaleFactor, 1);
            }

            // With walkTime 6, the crab walks right while the clock is above 3 and left from 3
            // down to 0. Once the clock drops below 0 it is reset to 6 to start the next cycle.
            if(currentTime <= walkTime / 2 && currentTime > 0)
            {
                isMovingRight = false;
                crabAnimator.SetBool("IsWalking", true);
            }
            else if(currentTime > walkTime / 2)
            {
                isMovingRight = true;
                crabAnimator.SetBool("IsWalking", true);
            }
            else if(currentTime < 0)
            {
                currentTime = walkTime;
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Check if the enemy collided with the player
        if (isAggressive && collision.gameObject.CompareTag("Player"))
        {
            Debug.Log("Lenny collided with the player!");

            // Deal damage to the player
            if (playerDamageable != null)
            {
                // A zero knockback vector applies damage without pushing the player.
                Vector2 knockback = new Vector2(0, 0);
                playerDamageable.Hit(damageAmount, knockback);
            }
        }
    }
}
