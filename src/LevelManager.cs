/*
 * Holds the level's gem counts, which CollectableCounter writes and reads, and opens the finish
 * line once the collected count reaches the total.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI; 

public class LevelManager : MonoBehaviour
{
    public int totalCollectables;
    public int collectedCollectables;
    public string nextLevelName;

    public void CollectCollectable()
    {
        // E.g. with a total of 3, the third pickup enables the finish line.
        if (collectedCollectables >= totalCollectables) { 
            LoadNextLevel();
        }
    }

    void LoadNextLevel()
    {
        // No scene is loaded here; this only allows FinishLine to proceed.
        FinishLine finishLine = FindObjectOfType<FinishLine>();
        finishLine.EnableLoadNextLevel();
    }
}
