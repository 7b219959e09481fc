/*
 * Kills the player on contact with Spikes- or Saw-tagged objects. Health is set to zero, then
 * PlayerDie plays a tag-specific sound, disables the grappling gun, freezes the body and triggers
 * the death animation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerLife : MonoBehaviour
{
    private Rigidbody2D rb;
    private Animator anim;
    [SerializeField] Damageable damageable;
    [SerializeField] private GrapplingGun grapplingGun;
    [SerializeField] private AudioSource deathSoundEffect;
    [SerializeField] private AudioSource spikesDeathSoundEffect;
    [SerializeField] private AudioSource sawDeathSoundEffect;
    [SerializeField] private HealthBar healthBar;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();  
        anim = GetComponent<Animator>(); 
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Spikes") || collision.gameObject.CompareTag("Saw"))
        {
            // Zero health makes Damageable mark the player dead, which stops PlayerController from
            // reading input.
            damageable.Health = 0;
            PlayerDie(collision.gameObject.tag);
        }
    }

    public void PlayerDie(string tag)
    {
        if (tag == "Spikes")
        {
            spikesDeathSoundEffect.Play();
            healthBar.SetHealth(0);
        } else if (tag == "Saw")
        {
            sawDeathSoundEffect.Play();
            healthBar.SetHealth(0);
        } else
        {
            // Any other tag gets the generic sound and leaves the health bar unchanged.
            deathSoundEffect.Play();
        }
        grapplingGun.enabled = false;
        rb.bodyType = RigidbodyType2D.Static;
        anim.SetTrigger("death");
    }

    private void RestartLevel()
    {
       // Reloads the current scene by name, restarting the level.
       SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

}
