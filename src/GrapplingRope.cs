/*
 * Shows the grapple rope: a line from the player to GrapplingGun's grapple point while the gun
 * grapples, hidden otherwise.
 */
using UnityEngine;

public class GrapplingRope : MonoBehaviour
{
    private GrapplingGun grapplingGun;
    private LineRenderer lineRenderer;

    private void Awake()
    {
        grapplingGun = GetComponent<GrapplingGun>();
        lineRenderer = GetComponent<LineRenderer>();
    }

    private void Update()
    {
        lineRenderer.enabled = grapplingGun.enabled && grapplingGun.isGrappling;

        if (lineRenderer.enabled)
        {
            lineRenderer.SetPosition(0, transform.position);
            lineRenderer.SetPosition(1, grapplingGun.grapplePoint);
        }
    }
}
