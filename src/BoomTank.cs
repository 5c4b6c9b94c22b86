/*
 * An enemy tank that drives forward until a "TankP" enters its trigger. It then stops, blinks its
 * sprite every 0.2 s and calls Die once the fuse deadline passes. Awake copies its inspector
 * values into the Unit fields. Collisions with anything but bullets or the player tank turn it.
 */
using UnityEngine;
/// <summary>
/// Взрывущийся при приближении к игроку танк.
/// </summary>
public class BoomTank : Unit
{
    public int HP;
    public float[] Chances;
    public GameObject[] Droping;
    public int quality;
    public float ExplosionTime;
    private float BlinkTime;
    private bool explosion;
    private float speed = 0.5f;
    private SpriteRenderer TankColor;
    public GameObject expl;

    private void Awake()
    {
        TankColor = GetComponentInChildren<SpriteRenderer>();
        Lives = HP;
        Drops = Droping;
        DropChance = Chances;
        Ball = quality;
        Explosion = expl;
    }
    private void FixedUpdate()
    {
        if (!explosion)
        {
            Vector3 P = transform.up;
            transform.position = Vector3.MoveTowards(transform.position, transform.position + P, speed * Time.deltaTime);
            // The return skips the fuse checks, which only matter once explosion is set.
            return;
        }
        else if(ExplosionTime > Time.fixedTime && Time.fixedTime - BlinkTime >= 0.2)
        {
            BlinkTime = Time.fixedTime;
            TankColor.enabled = !TankColor.enabled;
        }
        if(ExplosionTime < Time.fixedTime)
        {
            Die();
        }
    }
    protected virtual void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "Bullet" || col.gameObject.tag == "TankP")
        {
            return;
        }
        // Picks a new angle out of 0, 90, 180 and 270 that differs from the current one. Backing
        // 0.05 along the old facing first moves the tank off the obstacle before it turns.
        int i;
        do
        {
            i = Random.Range(0, 4) * 90;
        }
        while (i == transform.eulerAngles.z);
        transform.Translate(0, -0.05f, 0);
        transform.rotation = Quaternion.Euler(0, 0, i);
    }

    protected virtual void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "TankP" && !explosion)
        {
            // ExplosionTime holds the fuse length until now; adding the current time turns it into
            // a deadline, so only the first entry lights the fuse.
            ExplosionTime += Time.fixedTime;
            // Starting the blink timer now puts the first toggle 0.2 s after the fuse is lit.
            BlinkTime = Time.fixedTime;
            explosion = true;
        }
    }
}
