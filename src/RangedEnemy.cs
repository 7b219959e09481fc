/*
 * Makes a living enemy spawn the spear prefab at spearPosition each time more than 2 seconds
 * accumulate while the player stands between innerRange and outerRange. Outside that band the
 * timer stops but keeps its value, so firing resumes sooner when the player returns.
 */
using UnityEngine;

public class RangedEnemy : MonoBehaviour
{
    public GameObject spear; 
    public Transform spearPosition;
    private float timer;
    public float outerRange = 13f, innerRange = 8f;
    private GameObject player;
    public Damageable damageable;
    [SerializeField]
    private AudioSource shootSoundEffect;
    
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        damageable = GetComponent<Damageable>();
    }

    // Update is called once per frame
    void Update()
    {
        if (damageable.IsAlive)
        {
            float playerDistance = Vector2.Distance(transform.position, player.transform.position);
            if (playerDistance < outerRange && playerDistance > innerRange)
            {
                timer += Time.deltaTime;

                if (timer > 2)
                {
                    timer = 0;
                    Shoot();
                }
            }
        }
    }

    void Shoot()
    {
        shootSoundEffect.Play();
        // The spear is spawned unrotated, so any aiming is left to the spawned object itself.
        Instantiate(spear, spearPosition.position, Quaternion.identity);
    }
}
