/*
 * Aims at the player's position at spawn time and flies straight at speed force until it touches
 * any trigger collider or 15 seconds pass.
 */
using UnityEngine;

public class EnemyProjectile : MonoBehaviour
{
    public int projDamage = 1;
    private Vector2 knockback = Vector2.zero;
    public GameObject player;
    Rigidbody2D rb;

    public float force;

    float timer;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        player = GameObject.FindGameObjectWithTag("Player");
        Vector3 dir = player.transform.position - transform.position;
        rb.velocity = new Vector2(dir.x, dir.y).normalized * force;
        // The angle uses the reversed direction, so the sprite points back toward the shooter; a
        // player directly to the right gives atan2(0, -1) = 180 degrees.
        float rot = Mathf.Atan2(-dir.y, -dir.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0, 0, rot);
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        if(timer > 15)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // Destroy takes effect at the end of the frame, so the next line still runs and hits
            // the player for projDamage.
            Destroy(gameObject);
            collision.gameObject.GetComponent<Damageable>().Hit(projDamage, knockback);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
