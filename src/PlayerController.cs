/*
 * Reads horizontal, jump and attack input while the player is alive, moves the Rigidbody, and
 * picks an animation state from direction, vertical speed and ground-pound flags. A change of
 * facing flips the sprite and moves the attack area to the other side. The player counts as
 * grounded when a short box cast finds ground below or when standing on an Enemy-tagged collider.
 * Knockback from Damageable is applied in OnHit.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{

    [SerializeField] private float moveSpeed = 7f;
    [SerializeField] private float jumpForce = 14f;
    private Rigidbody2D rb;
    private Animator animator;
    private CapsuleCollider2D coll;
    private SpriteRenderer sprite;
    private Damageable damageable;
    private float dirX;
    [SerializeField] private bool onEnemy = false;
    [SerializeField] private LayerMask jumpableGround;
    [SerializeField] private AudioSource jumpSoundEffect;
    [SerializeField] private GrapplingRope grapplingRope;
    [SerializeField] private GroundPound groundPound;
    [SerializeField] private Transform attackAreaTransform;

    /// <summary>
    /// The order sets the Animator "state" integer: idle 0, running 1, jumping 2, falling 3,
    /// plummetting 4, stomping 5.
    /// </summary>
    private enum MovementState { idle, running, jumping, falling, plummetting, stomping }

    [SerializeField] private MovementState state = MovementState.idle;

    public bool _isFacingRight = true;

    public bool IsFacingRight

    {
        get
        {
            return _isFacingRight;
        }

        private set
        {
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
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        coll = GetComponent<CapsuleCollider2D>();
        sprite = GetComponent<SpriteRenderer>();
        damageable = GetComponent<Damageable>();
        // These GetComponent calls replace any references set in the inspector.
        grapplingRope = GetComponent<GrapplingRope>();
        groundPound = GetComponent<GroundPound>();

        animator.SetBool("hasSword", true);

    }

    private void Update()
    {
        if (damageable.IsAlive)
        {
            dirX = Input.GetAxisRaw("Horizontal");
            // Horizontal speed is overwritten every frame from raw input, so x velocity set
            // elsewhere lasts only until the next frame.
            rb.velocity = new Vector2(dirX * moveSpeed, rb.velocity.y);

            if (Input.GetButtonDown("Jump") && playerIsGrounded())
            {
                jumpSoundEffect.Play();
                // Vertical speed is replaced rather than added to, so jump height does not depend
                // on prior fall speed.
                rb.velocity = new Vector2(rb.velocity.x, jumpForce);
            }

            if (animator.GetBool("hasSword") && Input.GetKeyDown(KeyCode.Mouse0) && !groundPound.isPlummetting)
            {
                animator.SetTrigger("attack");
            }

            UpdateAnimationState();
        } else if (!damageable.IsAlive)
        {
            // This trigger is set every frame while dead.
            animator.SetTrigger("death");
        }
    }

    void UpdateAnimationState()
    {

        if (dirX > 0f)
        {
            state = MovementState.running;
            if (!IsFacingRight)
            {
                // On turning right, the attack area shifts 2 units right and spins 180 degrees
                // about y; the z term is always zero.
                attackAreaTransform.position = new Vector2(attackAreaTransform.position.x + 2, attackAreaTransform.position.y);
                attackAreaTransform.Rotate(0f, 180f, 0 * Time.deltaTime);
            }
            IsFacingRight = true;
        } else if (dirX < 0f)
        {
            state = MovementState.running;
            if (IsFacingRight) 
            { 
                attackAreaTransform.position = new Vector2(attackAreaTransform.position.x - 2, attackAreaTransform.position.y);
                attackAreaTransform.Rotate(0f, 180f, 0 * Time.deltaTime);
            }
            IsFacingRight = false;
        } else
        {
            state = MovementState.idle;
        }

        // Vertical checks override the horizontal choice. E.g. a vertical speed of -30 is below
        // -25, so falling is skipped and the state becomes plummetting or stomping if flagged, or
        // stays running or idle.
        if (rb.velocity.y  > .1f && !onEnemy && !playerIsGrounded() && state != MovementState.plummetting)
        {
            state = MovementState.jumping;
        } 
        else if (rb.velocity.y < -.1f && rb.velocity.y > -25f && !onEnemy  && !playerIsGrounded() && state != MovementState.plummetting)
        {
            state = MovementState.falling;
        } else if (groundPound.isPlummetting)
        {
            state = MovementState.plummetting;
        } else if (groundPound.isStomping)
        {
            state = MovementState.stomping;
        }

        animator.SetInteger("state", (int)state);
    }

    public bool playerIsGrounded()
    {
        // Casts the collider's bounds 0.1 units down against jumpableGround; standing on an enemy
        // also counts as grounded.
        return Physics2D.BoxCast(coll.bounds.center, coll.bounds.size, 0f, Vector2.down, 0.1f, jumpableGround) || onEnemy;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
            onEnemy = true;
        }
    }
    
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
            onEnemy = false;
        }
    }

    public void OnHit(int damage, Vector2 knockback)
    {
        // x is replaced by the knockback, while y is added to the current vertical speed.
        rb.velocity = new Vector2(knockback.x, rb.velocity.y + knockback.y);
    }
}
