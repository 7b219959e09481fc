/*
 * Deals damage and knockback to any Damageable that enters this trigger, mirroring the knockback
 * to match its parent's facing. Against objects whose name starts with "Kevin", the hit only lands
 * when that object's DetectionZone holds more than six colliders.
 */
using UnityEngine;

public class Attack : MonoBehaviour
{
    public int attackDamage = 10;
    public Vector2 knockback = Vector2.zero;

    Collider2D attackCollider;

    [SerializeField] private int kevinColliders;
    [SerializeField] private AudioSource attackSoundEffect;

    private void Awake()
    {
        attackCollider = GetComponent<Collider2D>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Damageable damageable = collision.GetComponent<Damageable>();

        if (damageable != null)
        {
            // A parent x scale above zero keeps the knockback as set; otherwise x is negated, e.g.
            // (5, 2) becomes (-5, 2) when the parent is flipped.
            Vector2 deliveredKnockback = transform.parent.localScale.x > 0 ? knockback : new Vector2(-knockback.x, knockback.y);
            bool hitLanded = true;
            kevinColliders = collision.name.StartsWith("Kevin") ? collision.GetComponent<DetectionZone>().detectedColliders.Count : 0;

            // A count of zero, either a non-"Kevin" target or an empty list, takes the normal Hit
            // path; a count from 1 to 6 blocks the hit outright.
            if (kevinColliders != 0)
            {
                if (kevinColliders <= 6)
                {
                    hitLanded = false;
                }
                else if (kevinColliders > 6)
                {
                    hitLanded = damageable.Hit(attackDamage, deliveredKnockback);
                }
            }
            else
            {
                hitLanded = damageable.Hit(attackDamage, deliveredKnockback);
            }
            // Hit returns false while the target is dead or invincible, so no sound or log follows
            // then.
            if (hitLanded)
            {
                if (collision.CompareTag("Player") || collision.CompareTag("Enemy"))
                    attackSoundEffect.Play();
                Debug.Log(collision.name + " hit for " + attackDamage);
            }    
        }
    }
}
