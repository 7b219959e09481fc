/*
 * Menu button handlers: return to the scene at build index 0, or quit the application.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class EndMenu : MonoBehaviour
{
    public void StopGame()
    {
        SceneManager.LoadScene(0);
    }
    public void quitGame()
    {
        Application.Quit();
    }
}
