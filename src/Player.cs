/*
 * Player-controlled unit. On each physics step it reads the WASD keys, turns to one of four axis
 * angles and moves forward, sets the animator's Speed value, and fires on Space with a cooldown.
 * Awake copies its inspector fields into the inherited Unit properties, so damage, death, drops
 * and the explosion effect run through Unit.
 */
using UnityEngine;

public class Player : Unit
{
    [HideInInspector] public float speed;
    [HideInInspector] public int Demage;
    [HideInInspector] public float ShootRate;
    float Aspeed;
    float fTime;
    public Bullet Bull;
    public Animator Animat;
    public float[] Chances; 
    public GameObject[] Droping;
    public GameObject expl;
    private void Awake()
    {
        Drops = Droping;
        DropChance = Chances;
        // Score value 0 means the player's death adds nothing to the score, and Lives 1 means a
        // single point of damage calls Die.
        Ball = 0;
        speed = 1.5f;
        Lives = 1;
        Explosion = expl;
        Demage = 1;
        ShootRate = 1f;
    }
    void FixedUpdate()
    {
        // The up vector is read before the rotation changes, so on the step where direction
        // changes the move still follows the old facing.
        Vector3 pos = transform.up;
        // Keys are checked in the order A, D, W, S, so only one direction applies per step and
        // there is no diagonal movement.
        if (Input.GetKey(KeyCode.A))
        {
            transform.rotation = Quaternion.Euler(0, 0, 90);
            // The step length is speed times the step time, for example 1.5 × 0.02 = 0.03 units
            // toward a point one unit ahead.
            transform.position = Vector3.MoveTowards(transform.position, transform.position + pos, speed * Time.deltaTime);
            Aspeed = 1;
        }
        else if (Input.GetKey(KeyCode.D))
        {
            transform.rotation = Quaternion.Euler(0, 0, 270);
            transform.position = Vector3.MoveTowards(transform.position, transform.position + pos, speed * Time.deltaTime);
            Aspeed = 1;
        }
        else if (Input.GetKey(KeyCode.W))
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
            transform.position = Vector3.MoveTowards(transform.position, transform.position + pos, speed * Time.deltaTime);
            Aspeed = 1;
        }
        else if (Input.GetKey(KeyCode.S))
        {
            transform.rotation = Quaternion.Euler(0, 0, 180);
            transform.position = Vector3.MoveTowards(transform.position, transform.position + pos, speed * Time.deltaTime);
            Aspeed = 1;
        }
        else
        {
            Aspeed = 0;
        }

        if (Input.GetKey(KeyCode.Space))
        {
            Shoot();
        }
        Animat.SetFloat("Speed", Aspeed);

    }
    public void Shoot()
    {
        // fTime starts at 0. After a shot at fixedTime 3.0 with ShootRate 1, the next shot is
        // allowed only after 4.0.
        if (fTime < Time.fixedTime)
        {
            // The bullet spawns 0.5 units ahead of the player. If z matches none of the four
            // angles, no bullet is made, but the cooldown still resets.
            if (transform.eulerAngles.z == 0)
            {
            Bullet B = Instantiate(Bull, new Vector3(transform.position.x, transform.position.y + 0.5f, 0), Bull.transform.rotation);
            B.transform.rotation = Quaternion.Euler(0, 0, 0);
            B.Direction = B.transform.up;
            }
            else if (transform.eulerAngles.z == 180)
            {
            Bullet B = Instantiate(Bull, new Vector3(transform.position.x, transform.position.y - 0.5f, 0), Bull.transform.rotation);
            B.transform.rotation = Quaternion.Euler(0, 0, 180);
            B.Direction = B.transform.up;
            }
            else if (transform.eulerAngles.z == 90)
            {
            Bullet B = Instantiate(Bull, new Vector3(transform.position.x - 0.5f, transform.position.y, 0), Bull.transform.rotation);
            B.transform.rotation = Quaternion.Euler(0, 0, 90);
            B.Direction = B.transform.up;
            }
            else if (transform.eulerAngles.z == 270)
            {
            Bullet B = Instantiate(Bull, new Vector3(transform.position.x + 0.5f, transform.position.y, 0), Bull.transform.rotation);
            B.transform.rotation = Quaternion.Euler(0, 0, 270);
            B.Direction = B.transform.up;
            }
            fTime = Time.fixedTime + ShootRate;
        }
    }
}
