/*
 * Drives a ground enemy that walks left or right at walkSpeed, turns around whenever its wall
 * sensor reports any collider, and switches to chargeSpeed while its detection area holds two or
 * more colliders. Three DetectionArea components supply the sensor lists read each physics step.
 * HasTarget mirrors the result to the animator, and the WalkDirection setter keeps facing in step
 * with velocity.
 */
using UnityEngine;

public class BullController : MonoBehaviour
{
    public float walkSpeed = 3f;
    public float chargeSpeed = 10f;
    public enum WalkableDirection {Right, Left}

    private WalkableDirection _walkDirection = WalkableDirection.Left;
    private Vector2 walkDirectionVector = Vector2.left;
    public WalkableDirection WalkDirection
    {
        get {
            return _walkDirection;
        } set {
            // Only a real change of direction mirrors the sprite by negating the x scale; setting
            // the same value twice would otherwise flip the sprite away from its movement.
            if (_walkDirection != value)
            {
                gameObject.transform.localScale = new Vector2(gameObject.transform.localScale.x * -1, gameObject.transform.localScale.y);
                if (value == WalkableDirection.Right)
                {
                    walkDirectionVector = Vector2.right;
                }
                else if (value == WalkableDirection.Left)
                {
                    walkDirectionVector = Vector2.left;
                }
            }
            _walkDirection = value;
        }
    }

    public bool _hasTarget = false;

    public DetectionArea detectionArea;
    public DetectionArea wallDetection;
    public DetectionArea hornArea;

    Rigidbody2D rb;
    Damageable damageable;
    Animator animator;
    [SerializeField]
    private AudioSource huffNPuffSoundEffect;
    [SerializeField]
    private AudioSource trampleSoundEffect;

    public bool HasTarget {
        get { return _hasTarget; }
        private set {
            _hasTarget = value;
            animator.SetBool("hasTarget", value);
        }
    }

    private void Start() {
        trampleSoundEffect.Play();
        rb = GetComponent<Rigidbody2D>();
        damageable = GetComponent<Damageable>();
        animator = GetComponent<Animator>();
        animator.SetBool("isMoving", true);
    }
    
    private void FixedUpdate() {
        if (wallDetection.detectedColliders.Count > 0) {
            FlipDirection();
        }

        // The threshold is two colliders, so a single collider inside the detection area leaves
        // the bull walking.
        HasTarget = detectionArea.detectedColliders.Count >= 2;

        // Only horizontal velocity is set; y is kept from the rigidbody so gravity still acts.
        // Example: charging left gives x = 10 * -1 = -10.
        if (HasTarget) {
            rb.velocity = new Vector2(chargeSpeed * walkDirectionVector.x, rb.velocity.y);
        } else {
            rb.velocity = new Vector2(walkSpeed * walkDirectionVector.x, rb.velocity.y);
        }
    }

    private void FlipDirection() {
        if (WalkDirection == WalkableDirection.Right) {
            WalkDirection = WalkableDirection.Left;
        } else if (WalkDirection == WalkableDirection.Left) {
            WalkDirection = WalkableDirection.Right;
        } else {
            Debug.LogError("Invalid Flip Direction in Knight.cs");
        }
    }

    private void Update() {
        if (!damageable.IsAlive) {
            animator.SetTrigger("death");
        }
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.CompareTag("Player")) {
            huffNPuffSoundEffect.Play();
        }
    }
}
