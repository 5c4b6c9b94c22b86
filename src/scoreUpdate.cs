/*
 * Holds the static score shared by all scripts. Start loads it from PlayerPrefs, and every fixed
 * step shows it and saves it back so it carries into later scenes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Так нужно. (счет очков)
/// </summary>
public class scoreUpdate : MonoBehaviour
{
    ///Очки
    public static int score;
    private Text text;
    void Start()
    {
        score = PlayerPrefs.GetInt("score");
        text = GetComponent<Text>();
    }

    void FixedUpdate()
    {
        text.text = " Score: " + score.ToString();
        PlayerPrefs.SetInt("score", score);
    }
}
