/*
 * Keeps a live list of colliders inside this trigger, adding each one that enters and removing it
 * on exit, so the list count tells other scripts how many are present.
 */
using System.Collections.Generic;
using UnityEngine;

public class DetectionArea : MonoBehaviour
{
    [SerializeField]
    public List<Collider2D> detectedColliders = new List<Collider2D>();
    
    Collider2D col;

    private void Awake() {
        col = GetComponent<Collider2D>();
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        detectedColliders.Add(collision);
    }

    private void OnTriggerExit2D(Collider2D collision) {
        detectedColliders.Remove(collision);
    }
}
