/*
 * A pickup that divides the player's ShootRate by 1.5 while held. Untouched it expires after 10 s.
 * Once a "TankP" takes it, it hides and stays 10 s longer, so FixedUpdate can multiply the rate
 * back before removing itself.
 */
using UnityEngine;
/// <summary>
/// бонус на увеличение скорости стрельбы
/// </summary>
public class ShootRateBonus : MonoBehaviour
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
        if (fTime < Time.fixedTime && !touch)
        {
            Destroy(gameObject);
            return;
        }
        else if (fTime < Time.fixedTime && touch)
        {
            // This undoes the division; e.g. a ShootRate of 0.6 becomes 0.4 at pickup and returns
            // to 0.6 here.
            PL.ShootRate *= 1.5f;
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
        if (col.gameObject.tag == "TankP" && !touch)
        {
            PL = FindObjectOfType<Player>();
            PL.ShootRate /= 1.5f;
            touch = true;
            GetComponent<SpriteRenderer>().enabled = false;
            fTime += 10;
            // A blim of 0 stops the blink from showing the hidden sprite again.
            blim = 0;
        }
    }
}
