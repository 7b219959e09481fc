/*
 * Carries the player on a moving platform by parenting the Player object to it while inside the
 * trigger, and starts the platform sound on load.
 */
using UnityEngine;

public class StickyPlatform : MonoBehaviour
{
    [SerializeField] private AudioSource movingPlatformSoundEffect;
    [SerializeField] private GrapplingGun grapplingGun;

    public bool playerOn = false;

    private void Start()
    {
        movingPlatformSoundEffect.Play();
        // Also clears the grappling gun's grapplingToMP flag at start.
        grapplingGun.grapplingToMP = false;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        
        if(collision.gameObject.name == "Player")
        {
            playerOn = true;
            // As a child, the player moves with the platform.
            collision.transform.SetParent(transform);
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
       
        if (collision.gameObject.name == "Player" && playerOn)
        {
            playerOn = false;
            // A null parent returns the player to the scene root.
            collision.transform.SetParent(null);
            
        }

       
    }
}
