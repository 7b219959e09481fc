/*
 * Parents the player to this object while the grapple targets it and StickyPlatform does not
 * report the player on it, so the player is carried along; once the grapple ends, the player is
 * unparented.
 */
using UnityEngine;

public class GrappleStick : MonoBehaviour
{
    [SerializeField]
    private GameObject player;

    [SerializeField]
    private GrapplingGun grapplingGun;
       
    // Start is called before the first frame update
    void Start()
    {
        grapplingGun.grapplingToMP = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (grapplingGun.grapplingToMP && !gameObject.GetComponent<StickyPlatform>().playerOn)
        {
            player.transform.SetParent(gameObject.transform);
        }
        else if (grapplingGun.grapplingToMP == false && player.transform.IsChildOf(gameObject.transform) && !gameObject.GetComponent<StickyPlatform>().playerOn)
        {
            player.transform.SetParent(null);
        }
    }
}
