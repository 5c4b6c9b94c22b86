using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Пауза и конец игры.
/// </summary>
public class PauseMenu : MonoBehaviour
{
    public static bool GameIsPaused = false;
    public static bool GameIsOver = false;
    public GameObject pauseMenu;
    public GameObject gameOver;
    private void Awake()
    {
        // A new scene may open after the victory slow-down or a pause, so the time scale and the
        // static pause flag are reset here.
        Time.timeScale = 1f;
        GameIsPaused = false;
    }
    public void GameObjEvent()
    {
        // GameIsOver is static and nothing shown clears it, so it stays true after a restart.
        gameOver.SetActive(true);
        GameIsOver = true;
    }
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameIsPaused)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
    }

    public void Resume()
    {
        pauseMenu.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
    }

    void Pause()
    {
        pauseMenu.SetActive(true);
        // Time scale 0 stops FixedUpdate, which freezes movement, timers and the prefs saves.
        Time.timeScale = 0f;
        GameIsPaused = true;
    }

    public void loadMenu()
    {
        // Unpauses before leaving so the menu scene does not open frozen.
        Time.timeScale = 1f;
        SceneManager.LoadScene(0);
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void StartGame()
    {
        // Unity's null check on a GameObject skips scenes without a game-over panel.
        if(gameOver)
        {
            gameOver.SetActive(false);
        }
        // Repeats Menu.StartGame so a restart from game over begins a fresh run.
        PlayerPrefs.SetInt("score", 0);
        PlayerPrefs.SetInt("scene", 1);
        PlayerPrefs.SetInt("life", 2);
        SceneManager.LoadScene(1);
    }
}
