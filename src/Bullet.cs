/*
 * The player's projectile. The shooter sets Direction, the bullet moves 5 units per second along
 * it, and it is destroyed once outside x ±15 or y ±10. On a hit it destroys bricks along with
 * itself, damages tanks that have a Unit, and stops at steel or other bullets.
 */
using UnityEngine;

/// <summary>
/// пуля игрока.
/// </summary>
public class Bullet : MonoBehaviour
{
    private Vector3 direction;
    public Vector3 Direction { set { direction = value; } }
    private float speed = 5f;
    private Player PL;

    private void Awake()
    {
        PL = FindObjectOfType<Player>();
    }
    protected virtual void FixedUpdate()
    {
        transform.position = Vector3.MoveTowards(transform.position, transform.position + direction, speed * Time.deltaTime);
        if(transform.position.x > 15 || transform.position.x < -15 || transform.position.y < -10 || transform.position.y > 10)
        {
            Destroy(gameObject);
        }
    }
    protected virtual void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "Brick")
        {
            Destroy(col.gameObject);
            Destroy(gameObject);
        }
        else if(col.gameObject.tag == "Tank")
        {
            Unit temp = col.gameObject.GetComponent<Unit>();
            // The bullet only disappears when the tank has a Unit component; otherwise it keeps
            // flying.
            if (temp)
            {
                // Demage is read at impact, so DemageBonus pickups also apply to bullets already
                // in flight.
                temp.ReceiveDemage(PL.Demage);
                Destroy(gameObject);
            }
        }
        else if(col.gameObject.tag == "Steel" || col.gameObject.tag == "Bullet")
        {
            Destroy(gameObject);
        }
    }
}
