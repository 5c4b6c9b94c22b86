/*
 * A pickup that raises the player's speed by one while held. Untouched it expires after 10 s. Once
 * a "TankP" touches it, it hides, stops blinking and lives 10 s longer, so its own FixedUpdate can
 * take the speed back before removing itself.
 */
using UnityEngine;
/// <summary>
/// бонус, увеличивающий скорость передвижения.
/// </summary>
public class BonusSpeed : MonoBehaviour
{
    private float fTime;
    private float blinkTime;
    private float blim = 5f;
    private Player PL;
    private bool touch;
    private void Awake()
    {
        PL = FindObjectOfType<Player>();
        fTime = 10 + Time.fixedTime;
    }

    private void FixedUpdate()
    {
        // The two expiry branches differ only in whether the boost has to be undone.
        if (fTime < Time.fixedTime && !touch)
        {
            Destroy(gameObject);
            return;
        }
        else if(fTime < Time.fixedTime && touch)
        {
            PL.speed--;
            Destroy(gameObject);
            return;
        }
        if(fTime - Time.fixedTime < blim && Time.fixedTime - blinkTime >= 0.2)
        {
            blinkTime = Time.fixedTime;
            GetComponent<SpriteRenderer>().enabled = !GetComponent<SpriteRenderer>().enabled;
        }
    }
    protected virtual void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "TankP" && !touch)
        {
            PL = FindObjectOfType<Player>();
            PL.speed++;
            touch = true;
            GetComponent<SpriteRenderer>().enabled = false;
            // Example: spawned at 100 (fTime 110) and picked up at 104, the deadline becomes 120,
            // so the boost lasts 16 s.
            fTime +=  10;
            // A blim of 0 makes the blink test fail, so the hidden sprite stays off.
            blim = 0;
        }
    }
}
