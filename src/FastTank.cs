/*
 * An enemy tank that drives along its facing at 2 units per second and calls Shoot every fixed
 * step. Shoot fires in bursts: three bullets 0.4 s apart, then a pause of FireRate seconds. Awake
 * copies the inspector values into the Unit fields. Collisions with anything but bullets or the
 * player tank make it back off and turn.
 */
using UnityEngine;
/// <summary>
/// Танк быстрый
/// </summary>
public class FastTank : Unit
{
    public EnemyBullet Bull;
    private float fTime;
    /// <summary>
    /// Counts the shots fired in the current burst, from 0 up to 3.
    /// </summary>
    private int shotCount;
    private float speed = 2f;
    public int HP;
    public int quality;
    public float[] Chances;
    public GameObject[] Droping;
    public GameObject expl;
    public float FireRate;

    private void Awake()
    {
        Lives = HP;
        Drops = Droping;
        DropChance = Chances;
        Ball = quality;
        Explosion = expl;
    }
    private void FixedUpdate()
    {
        Vector3 P = transform.up;
        transform.position = Vector3.MoveTowards(transform.position, transform.position + P, speed * Time.deltaTime);
        Shoot();
    }

    protected virtual void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "Bullet" || col.gameObject.tag == "TankP")
        {
            return;
        }
        // The loop rerolls until the angle differs from the current one; backing off 0.05 along
        // the old facing before rotating frees the tank from the obstacle.
        int i;
        do
        {
            i = Random.Range(0, 4) * 90;
        }
        while (i == transform.eulerAngles.z);
        transform.Translate(0, -0.05f, 0);
        transform.rotation = Quaternion.Euler(0, 0, i);
    }
    public void Shoot()
    {
        if (fTime < Time.fixedTime)
        {
            // Example: shots at t, t+0.4 and t+0.8 raise shotCount to 3. The first step after
            // t+1.2 resets the count and waits FireRate, so the next burst starts near
            // t+1.2+FireRate.
            if (shotCount != 3)
            {
                // The bullet spawns 0.5 units out on the facing side and takes the tank's angle,
                // so its up vector is its flight direction. If no angle matches, no bullet appears
                // but the shot is still counted.
                if (transform.eulerAngles.z == 0)
                {
                    EnemyBullet temp = Instantiate(Bull, new Vector3(transform.position.x, transform.position.y + 0.5f, 0f), Bull.transform.rotation);
                    temp.transform.rotation = Quaternion.Euler(0, 0, 0);
                    temp.Direction = temp.transform.up;
                }
                else if (transform.eulerAngles.z == 180)
                {
                    EnemyBullet temp = Instantiate(Bull, new Vector3(transform.position.x, transform.position.y - 0.5f, 0f), Bull.transform.rotation);
                    temp.transform.rotation = Quaternion.Euler(0, 0, 180);
                    temp.Direction = temp.transform.up;
                }
                else if (transform.eulerAngles.z == 90)
                {
                    EnemyBullet temp = Instantiate(Bull, new Vector3(transform.position.x - 0.5f, transform.position.y, 0f), Bull.transform.rotation);
                    temp.transform.rotation = Quaternion.Euler(0, 0, 90);
                    temp.Direction = temp.transform.up;
                }
                else if (transform.eulerAngles.z == 270)
                {
                    EnemyBullet temp = Instantiate(Bull, new Vector3(transform.position.x + 0.5f, transform.position.y, 0f), Bull.transform.rotation);
                    temp.transform.rotation = Quaternion.Euler(0, 0, 270);
                    temp.Direction = temp.transform.up;
                }
                shotCount++;
                fTime = Time.fixedTime + 0.4f;
            }
            else
            {
                shotCount = 0;
                fTime = Time.fixedTime + FireRate;
            }
        }
    }
}
