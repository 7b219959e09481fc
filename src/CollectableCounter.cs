/*
 * Shows how many gems remain by reading LevelManager's totals every frame, and is the place where
 * a pickup raises the collected count.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CollectableCounter : MonoBehaviour
{
    public TMP_Text collectableText;
    public LevelManager levelManager;

    private void Start()
    {
        if (levelManager == null)
        {
            levelManager = FindObjectOfType<LevelManager>();
        }

        if (collectableText == null)
        {
            Debug.LogError("Please assign the Text component to collectableText in the Inspector.");
        }
    }

    private void Update()
    {
        if (levelManager != null && collectableText != null)
        {
            // E.g. 5 total and 3 collected gives "2 gems left"; a result of 0 or below shows the
            // all-collected message.
            int remainingCollectables = levelManager.totalCollectables - levelManager.collectedCollectables;

            if(remainingCollectables <= 0)
            {
                collectableText.text = "Collected All Gems!";

            } else
            {
                collectableText.text = remainingCollectables.ToString() + " gems left";


            }

        }

    }

    public void DecreaseCollectableCount()
    {
        // Despite the name, this increments the collected count, and only when both references are
        // set.
        if (levelManager != null && collectableText != null)
        {
            levelManager.collectedCollectables += 1;
        }
    }
}
