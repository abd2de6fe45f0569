/*
 * Scene-switching actions for menu buttons: start day1, return to Main menu, reload the active
 * scene by name, or quit; DontDestroyOnLoad keeps this object through those loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menuController : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
    public void playGame()
    {
        SceneManager.LoadScene("day1");
    }
    public void MainMenu()
    {
        SceneManager.LoadScene("Main menu");
    }
    public void restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void exit_desktop()
    {
        Application.Quit();
    }
}
