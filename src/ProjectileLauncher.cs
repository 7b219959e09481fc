/*
 * Spawns projectilePrefab at launchPoint and mirrors its x scale to this object's facing, so a
 * launcher with negative x scale turns a prefab scale of 1 into -1.
 */
using UnityEngine;

public class ProjectileLauncher : MonoBehaviour
{
    [SerializeField]
    private Transform launchPoint;
    
    [SerializeField]
    public GameObject projectilePrefab; 

    public void FireProjectile()
    {
        GameObject projectileObj = Instantiate(projectilePrefab, launchPoint.position, projectilePrefab.transform.rotation);
        Vector3 localScale = projectileObj.transform.localScale;
        projectileObj.transform.localScale = new Vector3(localScale.x * (transform.localScale.x > 0 ? 1 : -1), localScale.y, localScale.z);
    }
}
