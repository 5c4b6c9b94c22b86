/*
 * Watches the shared score. When it reaches the level's target, it shows the Victory object,
 * stores the next scene index, slows time to half and loads that scene 5 s of fixed time later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Убирает игрока из игры через врмя при условии, если он набрал достаточное кол-во очков.
/// </summary>
public class Leveling : MonoBehaviour
{
    public GameObject Victory;
    private bool timer;
    private float ftime = 5;
    private int Scene;
    private int needPoint;
    private void Awake()
    {
        Scene = PlayerPrefs.GetInt("scene");
        // Only scene 1 sets a target; for any other stored index, needPoint keeps its default of
        // 0.
        if(Scene == 1)
        {
            needPoint = 10000;
        }
        need.GetComponent<Text>().text = " Need point: " + needPoint;
    }
    public GameObject need;

    void FixedUpdate()
    {
        if(scoreUpdate.score >= needPoint && !timer)
        {
            Victory.SetActive(true);
            Scene++;
            PlayerPrefs.SetInt("scene", Scene);
            timer = true;
            // This turns ftime from a delay into a deadline; at half speed, the 5 fixed-time
            // seconds take about 10 real seconds.
            ftime += Time.fixedTime;
        }

        if (timer && ftime < Time.fixedTime) 
        {
            // The scene index stored in PlayerPrefs is used as the build index to load.
            SceneManager.LoadScene(Scene);
        }

        if (timer)
        {
            Time.timeScale = 0.5f;
        }
    }
}
