/*
 * A pickup that adds 2000 to the shared static score when a "TankP" object enters its trigger.
 * Untouched, it removes itself after 30 s of fixed time, blinking every 0.2 s during its last 5 s.
 */
using UnityEngine;
/// <summary>
/// бонус для увеличения кол-ва очков.
/// </summary>
public class ScoreBonus : MonoBehaviour
{
    private float fTime;
    private float blinkTime;
    private float blim = 5f;
    private void Awake()
    {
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
            // scoreUpdate shows and saves the new total on its next fixed step.
            scoreUpdate.score += 2000;
            Destroy(gameObject); 
        }
    }
}
