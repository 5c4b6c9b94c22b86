/*
 * When a "Bullet" or "Explose" object hits the base, the base destroys that object and shows the
 * Loose sprite. It then sets the spawner's lives to 0 so no respawn follows, calls Die on the
 * player and opens the game-over panel.
 */
using UnityEngine;

public class Base : MonoBehaviour
{
    private PauseMenu Panel;
    private PlayerSpawn PS;
    public Sprite Loose;

    protected virtual void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "Bullet" || col.gameObject.tag == "Explose")
        {
            Panel = FindObjectOfType<PauseMenu>();
            PS = FindObjectOfType<PlayerSpawn>();
            Destroy(col.gameObject);
            GetComponent<SpriteRenderer>().sprite = Loose;
            PS.Lifes = 0;
            PS.PL.Die();
            Panel.GameObjEvent();
        }
    }
}
