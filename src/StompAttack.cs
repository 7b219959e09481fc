/*
 * Uses the same hit logic as Attack, but only while the GroundPound is stomping or plummetting,
 * with its own damage and knockback and no sound. Against objects whose name starts with "Kevin",
 * the hit only lands when their DetectionZone holds more than six colliders.
 */
using UnityEngine;

public class StompAttack : MonoBehaviour
{
    public int stompDamage = 10;
    public Vector2 stompKnockback = Vector2.zero;

    Collider2D stompCollider;

    [SerializeField] private GroundPound groundPound;

    [SerializeField] private int kevinColliders;

    private void Awake()
    {
        stompCollider = GetComponent<Collider2D>(); 
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Damageable damageable = collision.GetComponent<Damageable>();

        if (damageable != null)
        {
            if (groundPound.isStomping || groundPound.isPlummetting) {
                // The knockback x is negated unless the parent's x scale is positive, e.g. (4, 3)
                // becomes (-4, 3).
                Vector2 deliveredKnockback = transform.parent.localScale.x > 0 ? stompKnockback : new Vector2(-stompKnockback.x, stompKnockback.y);
                bool hitLanded = true;
                kevinColliders = collision.name.StartsWith("Kevin") ? collision.GetComponent<DetectionZone>().detectedColliders.Count : 0;

                // A count of zero takes the normal Hit path; a count from one to six blocks the
                // hit.
                if (kevinColliders != 0)
                {
                    if (kevinColliders <= 6)
                    {
                        hitLanded = false;
                    }
                    else if (kevinColliders > 6)
                    {
                        hitLanded = damageable.Hit(stompDamage, deliveredKnockback);
                    }
                }
                else
                {
                    hitLanded = damageable.Hit(stompDamage, deliveredKnockback);
                }

                if (hitLanded)
                {
                    Debug.Log(collision.name + " hit for " + stompDamage);
                }
            }
       }
    }
}
