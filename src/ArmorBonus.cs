/*
 * A pickup that adds one to the player's Lives when a "TankP" object enters its trigger.
 * Untouched, it removes itself 30 s of fixed time after spawning and blinks through its last five
 * seconds.
 */
using UnityEngine;

public class ArmorBonus : MonoBehaviour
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
        // blinkTime starts at 0, so the first toggle comes as soon as under 5 s remain; e.g.
        // spawned at 12, it blinks from 37 and is gone after 42.
        if(fTime - Time.fixedTime < blim && Time.fixedTime - blinkTime >= 0.2)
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
            PL.Lives += 1;
            Destroy(gameObject);
        }
    }
}
