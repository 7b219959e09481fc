/*
 * Drives an enemy that watches its trigger for colliders on objects named "Player" and reacts to
 * how many it holds. Entries and exits add to and remove from detectedColliders. Update patrols
 * waypoints and calls UpdateAnimationState, which turns toward the player and steps a small attack
 * state machine, writing the state number to the Animator "state" integer. Attack and StompAttack
 * read the same count and only land hits when it exceeds six.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class DetectionZone : MonoBehaviour
{
    /// <summary>
    /// Public and shared: the count, not which colliders are in it, drives movement, animation and
    /// whether incoming hits land.
    /// </summary>
    [SerializeField]  public List<Collider2D> detectedColliders = new List<Collider2D>();

    /// <summary>
    /// The order sets the Animator value: idle 0, moving 1, shoot 2, preparingAttack 3, attack 4,
    /// stopAttack 5.
    /// </summary>
    enum MovementState { idle, moving, shoot, preparingAttack, attack, stopAttack }
    [SerializeField] private float speed = 2f;
    [SerializeField] private GameObject[] waypoints;
    int currentWaypointIndex = 0;

    private float dirX = 0f;

    [Range(0, 60)]
    [SerializeField] private float rotationSpeed = 4;

    private Rigidbody2D rb;

    private SpriteRenderer sprite;
    private SpriteRenderer spearSprite;
    private Collider2D col;
    private Animator animator;
    Damageable damageable;

    [SerializeField] private GameObject player;
    [SerializeField] private MovementState state = MovementState.idle;

    [SerializeField] private AudioSource prepareAttackSoundEffect;

    public bool _isFacingRight = false;

    public bool IsFacingRight

    {
        get
        {
            return _isFacingRight;
        }

        private set
        {
            // Negating the x scale mirrors the object and its children. It only happens on an
            // actual change, so repeated sets with the same value do not flip back.
            if (_isFacingRight != value)
            {
                //Flip left and right
                transform.localScale *= new Vector2(-1, 1);
            }
            _isFacingRight = value;
        }
    }

    private void Start()
    {
        col = GetComponent<Collider2D>();
        sprite = GetComponent<SpriteRenderer>();
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();

        damageable = GetComponent<Damageable>();
    }

    private void Update()
    {
        if (damageable.IsAlive)
        {

            if (detectedColliders.Count >= 2)
            {
                // Targets the object of the most recently added collider. It stays set after the
                // list empties, so facing keeps following it.
                player = detectedColliders.LastOrDefault().gameObject;

                // The waypoint counts as reached within 0.1 units, and the index wraps to the
                // first after the last.
                if (Vector2.Distance(waypoints[currentWaypointIndex].transform.position, transform.position) < .1f)
                {
                    currentWaypointIndex++;
                    if (currentWaypointIndex >= waypoints.Length)
                    {
                        currentWaypointIndex = 0;
                    }
                }
                // Moving needs more than two detected colliders; at exactly two, only the target
                // and the waypoint index update.
                if (detectedColliders.Count > 2)
                {
                    transform.position = Vector2.MoveTowards(transform.position, waypoints[currentWaypointIndex].transform.position, Time.deltaTime * speed);
                }
            }
            UpdateAnimationState();
        }
        else
        {
            // This trigger is set every frame while dead.
            animator.SetTrigger("death");
        }
    }

    private void UpdateAnimationState()
    {
        if (player != null)
        {
            dirX = transform.position.x - player.transform.position.x;
            // A 0.25 dead zone avoids turning when nearly level in x. Positive dirX means the
            // player is to the left, so face left.
            if (dirX > .25f)
            {
                if (IsFacingRight)
                {
                    IsFacingRight = false;
                }
            }
            else if (dirX < -.25f)
            {
                if (!IsFacingRight)
                {
                    IsFacingRight = true;
                }
            }


            // The returns allow one transition per frame. E.g. from idle with six colliders, the
            // first frame goes to preparingAttack and the next to attack.
            if (detectedColliders.Count == 2)
            {
                if (state == MovementState.moving || state == MovementState.idle || state == MovementState.stopAttack)
                {
                    state = MovementState.shoot;
                    animator.SetInteger("state", (int)state);
                    return;
                }
            }
            if (detectedColliders.Count >= 4)
            {
                if (state == MovementState.moving || state == MovementState.shoot || state == MovementState.idle || state == MovementState.stopAttack)
                {
                    prepareAttackSoundEffect.Play();
                    state = MovementState.preparingAttack;
                    animator.SetInteger("state", (int)state);
                    return;
                }
            }
            if(detectedColliders.Count >= 6)
            {
                if(state == MovementState.preparingAttack)
                {
                    state = MovementState.attack;
                    animator.SetInteger("state", (int)state);
                    return;
                }
            }
            // Reached only at exactly two colliders in attack or preparingAttack, since the first
            // two-check handles the other states.
            if (detectedColliders.Count == 2) {
                if (state == MovementState.attack || state == MovementState.preparingAttack)
                {
                    state = MovementState.stopAttack;
                    animator.SetInteger("state", (int)state);
                    return;
                }
            }
            // Idle needs an empty list while player is still non-null, because the whole method is
            // skipped when player is null.
            if(detectedColliders.Count == 0)
            {
                if(state == MovementState.shoot || state == MovementState.stopAttack)
                {
                    state = MovementState.idle;
                    animator.SetInteger("state", (int)state);
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name.Equals("Player"))
        {
            // Only the object's name is checked here, not its tag.
            detectedColliders.Add(collision);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name.Equals("Player"))
        {
            detectedColliders.Remove(collision);
        }
    }

    public void OnHit(int damage, Vector2 knockback)
    {
        Debug.Log("Insert hit functionality that does not have to do with health.");
    }
}
