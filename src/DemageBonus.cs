/*
 * A pickup that raises the player's Demage by one when a "TankP" object enters its trigger.
 * Untouched, it removes itself 30 s after spawning and toggles its sprite every 0.2 s during the
 * last 5 s.
 */
using UnityEngine;
/// <summary>
/// бонус, который увеличивает урон снаряда.
/// </summary>
public class DemageBonus : MonoBehaviour
{
    private float fTime;
    private float blinkTime;
    private float blim = 5f;
    private Player PL;
    private void Awake()
    {
        PL = FindObjectOfType<Player>();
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
            PL = FindObjectOfType<Player>();
            // Player bullets read Demage on impact, so the increase holds for every later hit.
            PL.Demage++;
            Destroy(gameObject);
        }
    }
}
