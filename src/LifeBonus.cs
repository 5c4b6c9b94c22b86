/*
 * A pickup that gives the spawner one more spare life when a "TankP" object enters its trigger.
 * Untouched, it disappears 30 s after spawning and toggles its sprite every 0.2 s in the last 5 s.
 */
using UnityEngine;
/// <summary>
/// бонус, который увеличивает запас жизни.
/// </summary>
public class LifeBonus : MonoBehaviour
{
    private float fTime;
    private float blinkTime;
    private float blim = 5f;
    private PlayerSpawn PS;
    private void Awake()
    {
        PS = FindObjectOfType<PlayerSpawn>();
        fTime = 30 + Time.fixedTime;
    }
    private void FixedUpdate()
    {
        if (fTime < Time.fixedTime)
        {
            Destroy(gameObject);
            return;
        }
        if (fTime - Time.fixedTime < blim && Time.fixedTime - blinkTime >= 0.2)
        {
            blinkTime = Time.fixedTime;
            GetComponent<SpriteRenderer>().enabled = !GetComponent<SpriteRenderer>().enabled;
        }
    }
    protected virtual void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "TankP")
        {
            PS = FindObjectOfType<PlayerSpawn>();
            // PlayerSpawn writes Lifes to PlayerPrefs every step, so the extra life carries into
            // the next scene.
            PS.Lifes++;
            Destroy(gameObject);
        }
    }
}
