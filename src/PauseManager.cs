/*
 * Toggles pause with Escape or menu buttons by setting the global time scale and showing or hiding
 * the pause menu. isPaused decides which way the key toggles.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseManager : MonoBehaviour
{
    private bool isPaused = false;
    public GameObject pauseMenu;

    private void Start()
    {
        pauseMenu.SetActive(false);
    }


    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isPaused)
            {
                ResumeGame();
            }
            else
            {
                PauseGame();
            }
        }
    }

    public void PauseGame()
    {
        isPaused = true;
        // A scale of zero freezes physics and deltaTime-driven motion, but Update still runs, so
        // Escape can resume.
        Time.timeScale = 0;
        pauseMenu.SetActive(true);
    }

    public void ResumeGame()
    {
        isPaused = false;
        Time.timeScale = 1;
        pauseMenu.SetActive(false);
    }

    // Resume button click handler
    public void ResumeButtonOnClick()
    {
        ResumeGame();
    }

    // Main menu button click handler
    public void MainMenu()
    {
        SceneManager.LoadScene(0);
        // Time scale persists across scene loads, so it is restored here. The load itself
        // completes later in the frame.
        ResumeGame();
    }

    // Quit button click handler
    public void QuitGame()
    {
        Application.Quit();
    }
}
