using UnityEngine;
/// <summary>
/// Начало игры и выход из нее.
/// </summary>
public class Menu : MonoBehaviour
{
    public void StartGame()
    {
        // Resets the saved run state that the level scripts read in Awake and Start.
        PlayerPrefs.SetInt("score", 0);
        PlayerPrefs.SetInt("scene", 1);
        // Two reserve lives in addition to the first tank.
        PlayerPrefs.SetInt("life", 2);
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }

    public void Exit()
    {
        Application.Quit();
    }
}
