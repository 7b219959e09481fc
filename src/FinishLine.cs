/*
 * Finishes the level when an object named "Player" touches this trigger, but only after
 * LevelManager enables it. It plays a sound and loads the next scene in build order two seconds
 * later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FinishLine : MonoBehaviour
{
    private AudioSource finishSound;

    private bool levelCompleted = false;
    private bool canProceed = false;

    void Start()
    {
        finishSound = GetComponent<AudioSource>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // levelCompleted stops a second contact from scheduling another load.
        if(collision.gameObject.name == "Player" && !levelCompleted && canProceed)
        {
            levelCompleted = true;
            finishSound.Play();

            // Invoke runs on scaled time, so pausing delays the load.
            Invoke("CompleteLevel", 2f);
        }
    }

    void CompleteLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void EnableLoadNextLevel()
    {
        canProceed = true;
    }
}
