/*
 * Grapples the player to the point under the mouse: when the grapple button is pressed over a
 * collider on grappableLayers within maxDistance, the player is drawn toward that point at
 * pullSpeed until the button is released. The point moves with what it hit, and grapplingToMP
 * tells GrappleStick that it is a moving platform, so that the platform carries the player.
 */
using UnityEngine;

public class GrapplingGun : MonoBehaviour
{
    [SerializeField] private float maxDistance = 12f;
    [SerializeField] private float pullSpeed = 10f;
    [SerializeField] private LayerMask grappableLayers;

    public bool grapplingToMP = false;
    public bool isGrappling = false;
    public Vector2 grapplePoint;

    private Rigidbody2D rb;
    private Transform grappleTarget;
    private Vector2 targetOffset;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse1))
        {
            SetGrapplePoint();
        }
        else if (isGrappling && !Input.GetKey(KeyCode.Mouse1))
        {
            isGrappling = false;
            grapplingToMP = false;
        }

        if (isGrappling)
        {
            grapplePoint = (Vector2)grappleTarget.position + targetOffset;
        }
    }

    private void FixedUpdate()
    {
        if (isGrappling)
        {
            rb.velocity = (grapplePoint - (Vector2)transform.position).normalized * pullSpeed;
        }
    }

    private void SetGrapplePoint()
    {
        Vector2 mousePoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Collider2D hit = Physics2D.OverlapPoint(mousePoint, grappableLayers);

        if (hit != null && Vector2.Distance(mousePoint, transform.position) <= maxDistance)
        {
            isGrappling = true;
            grappleTarget = hit.transform;
            targetOffset = mousePoint - (Vector2)hit.transform.position;
            grapplePoint = mousePoint;
            grapplingToMP = hit.GetComponent<GrappleStick>() != null;
        }
    }
}
