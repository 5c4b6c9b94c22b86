/*
 * Places the player tank at this position and respawns it from a stock of spare lives read from
 * PlayerPrefs. The tank created in Awake uses no life.
 */
using UnityEngine;
/// <summary>
/// поля игрока
/// </summary>
public class PlayerSpawn : MonoBehaviour
{
    [HideInInspector]
    public Player PL;
    public GameObject PlayerTank;
    /// <summary>
    /// Запас жизни.
    /// </summary>
    [HideInInspector]
    public int Lifes;
    /// <summary>
    /// Панель окончания игры.
    /// </summary>
    private PauseMenu Panel;
    private void Awake()
    {
        Lifes = PlayerPrefs.GetInt("life");
        Instantiate(PlayerTank, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
        PL = FindObjectOfType<Player>();
        Panel = FindObjectOfType<PauseMenu>();
    }

    void FixedUpdate()
    {
        PL = FindObjectOfType<Player>();
        // Each step with no Player spends one life on a new tank; e.g. a stock of 2 gives two
        // respawns. The third loss opens the game-over panel, and that call repeats every step
        // while no player exists.
        if(PL == null && Lifes != 0)
        {
            Instantiate(PlayerTank, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
            Lifes--;
        }
        else if(PL == null && Lifes == 0)
        {
            Panel.GameObjEvent();
        }
        // Saving every step carries the current stock into the next scene.
        PlayerPrefs.SetInt("life", Lifes);
    }

}
