/*
 * Moves a projectile along x, with the direction given by the sign of its x scale, hits the
 * Damageable it touches with the mirrored knockback, and deactivates it on touching any trigger
 * collider.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public Vector2 moveSpeed = new Vector2(3f, 0);
    public int damage = 10;
    public Vector2 knockback = new Vector2(0, 0);

    Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        //Move
        rb.velocity = new Vector2(moveSpeed.x * transform.localScale.x, moveSpeed.y);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Damageable damageable = collision.GetComponent<Damageable>();
        // Knockback is mirrored to match travel: with knockback (2, 1) and a negative x scale it
        // becomes (-2, 1).
        Vector2 deliveredKnockback = transform.localScale.x > 0 ? knockback : new Vector2(-knockback.x, knockback.y);
        if (damageable != null)
        {
            damageable.Hit(damage, deliveredKnockback);
        }

        gameObject.SetActive(false);
    }
}
