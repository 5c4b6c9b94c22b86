/*
 * An enemy tank that drives along its facing at 1 unit per second and calls Shoot every fixed
 * step, and Shoot limits it to one shot per 1.5 s. Awake copies the inspector values into the Unit
 * fields. Collisions with anything but bullets or the player tank make it back off and turn to a
 * random other right angle.
 */
using UnityEngine;
/// <summary>
/// Обычный тяжелый танк.
/// </summary>
public class CommonTank : Unit
{
    public EnemyBullet Bull;
    private float fTime;
    public int HP;
    public float[] Chances;
    public GameObject[] Droping;
    public int quality;
    private float speed = 1f;
    public GameObject expl;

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
        // The loop rerolls until the angle differs from the current one, so the tank always
        // changes heading after a blocking contact.
        int i;
        do
        {
            i = Random.Range(0, 4) * 90;
        }
        while (i == transform.eulerAngles.z);
        // Moving 0.05 back along the old facing before rotating frees the tank from the obstacle
        // it touched.
        transform.Translate(0, -0.05f, 0);
        transform.rotation = Quaternion.Euler(0, 0, i);
    }
    /// <summary>
    /// Стрельба с учетом времени.
    /// </summary>
    public void Shoot()
    {
        // fTime starts at 0, so the first shot comes on the first fixed step.
        if (fTime < Time.fixedTime)
        {
            // The bullet spawns 0.5 units out on the side the tank faces and takes the tank's
            // angle, so its up vector becomes its flight direction; e.g. a tank at (2, 3) facing
            // 90 fires from (1.5, 3) toward -x.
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
            // This runs even when the angle matches none of the four cases, so no bullet appears
            // but the 1.5 s wait still restarts.
            fTime = Time.fixedTime + 1.5f;
        }
    }
}
