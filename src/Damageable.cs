/*
 * Tracks an object's health and alive state, applies hits with a short invincibility window, and
 * clamps healing to the maximum. Hit lowers Health, whose setter marks the object dead at zero or
 * below, and the IsAlive setter pushes "isAlive" to the Animator. Update then counts the
 * invincibility time down before another hit can land. For Player-tagged objects, max health is
 * also mirrored to a HealthBar.
 */
using UnityEngine;
using UnityEngine.Events;

public class Damageable : MonoBehaviour
{
    public UnityEvent<int, Vector2> damagableHit;

    [SerializeField] private int _maxHealth = 10;

    [SerializeField] private HealthBar healthBar;

    [SerializeField] private int _health = 10;

    [SerializeField] private bool _isAlive = true;

    [SerializeField] private bool isInvincible;
    private Rigidbody2D rb;
    private Animator animator;

    private float timeSinceHit = 0;
    public float invincibilityTime = 0.25f;

    public int MaxHealth
    {
        get
        {
            return _maxHealth;
        }
        set
        {
            _maxHealth = value;

            if (gameObject.CompareTag("Player"))
            {
                healthBar.SetMaxHealth(value);
            }
        }

    }

    public int Health
    {
        get
        { 
            return _health;
        }
        set
        {
            _health = value; 

            // This only marks death; raising health later never sets IsAlive back to true.
            if(_health <= 0)
            {
                IsAlive = false;
            }
        }
    }

    public bool IsAlive
    {
        get
        {
            return _isAlive;
        }
        private set
        {
            _isAlive = value;
            animator.SetBool("isAlive", value);
        }
    }

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();

        if (gameObject.CompareTag("Player"))
            MaxHealth = 10;

    }

    public void Update()
    {
        if (isInvincible)
        {
            // The time is checked before it is added, so with 0.25 s the flag clears on the first
            // frame after the elapsed time passes it.
            if (timeSinceHit > invincibilityTime)
            {
                isInvincible = false;
                timeSinceHit = 0;
            }

            timeSinceHit += Time.deltaTime;
        }

    }

    public bool Hit(int damage, Vector2 knockback)
    {
        if (IsAlive && !isInvincible)
        {
            Health -= damage;
            isInvincible = true;

            Debug.Log("Current Health: " + Health);

            // Listeners run after health and invincibility are updated, and they receive the raw
            // damage and knockback.
            damagableHit?.Invoke(damage, knockback);
            return true;
        }
        return false;
    }

    public void Heal(int healthRestore)
    {
        if (IsAlive)
        {
            // E.g. max 10, health 7, restore 5: the room is 3, so health becomes 10. If health
            // already exceeds max, the room clamps to 0.
            int maxHeal = Mathf.Max(MaxHealth - Health, 0);
            int actualHeal = Mathf.Min(maxHeal, healthRestore);
            Health += actualHeal;
        }
    }

    public void DisableMovementOnDeath()
    {
        rb.bodyType = RigidbodyType2D.Static;
    }

    public void RemoveGameObjectOnDeath()
    {
        gameObject.SetActive(false);
    }
}
