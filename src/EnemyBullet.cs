/*
 * An enemy projectile moving 3 units per second along the Direction its shooter sets, destroyed
 * once beyond x ±15 or y ±10. It destroys bricks along with itself and deals 1 damage to the
 * player's Unit. It vanishes on steel, player bullets or enemy tanks without harming them.
 */
using UnityEngine;
/// <summary>
/// пуля противника
/// </summary>
public class EnemyBullet : MonoBehaviour
{
    private Vector3 direction;
    public Vector3 Direction { set { direction = value; } }
    private float speed = 3f;

    protected virtual void FixedUpdate()
    {
        transform.position = Vector3.MoveTowards(transform.position, transform.position + direction, speed * Time.deltaTime);
        if (transform.position.x > 15 || transform.position.x < -15 || transform.position.y < -10 || transform.position.y > 10)
        {
            Destroy(gameObject);
        }
    }

    protected virtual void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Brick")
        {
            Destroy(col.gameObject);
            Destroy(gameObject);
        }
        else if (col.gameObject.tag == "TankP")
        {
            Unit temp = col.gameObject.GetComponent<Unit>();
            // The bullet is only removed when the player object has a Unit; otherwise it keeps
            // moving.
            if (temp)
            {
                temp.ReceiveDemage(1);
                Destroy(gameObject);
            }
        }
        else if (col.gameObject.tag == "Steel" || col.gameObject.tag == "Bullet" || col.gameObject.tag == "Tank")
        {
            Destroy(gameObject);
        }
    }
}
