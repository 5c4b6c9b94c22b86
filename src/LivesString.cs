/*
 * Rewrites its Text every fixed step with the spawner's current spare-life count.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// так надо.
/// </summary>
public class LivesString : MonoBehaviour
{
    private PlayerSpawn PS;
    private Text text;
    void Awake()
    {
        PS = FindObjectOfType<PlayerSpawn>();
        text = GetComponent<Text>();
    }
    void FixedUpdate()
    {
        text.text = " LIfes:   X " + PS.Lifes.ToString();
    }
}
