/*
 * A blast that lasts 1.8 s of fixed time. It deals 25 damage to any player or enemy tank with a
 * Unit that it collides with and destroys water and brick objects it hits. It also destroys
 * "Green" objects that enter its trigger.
 */
using UnityEngine;
/// <summary>
/// Взрыв большого танка.
/// </summary>
public class Explose : MonoBehaviour
{
    /// <summary>
    /// Время жизни взрыва.
    /// </summary>
    private float fTime;
    private void Awake()
    {
        fTime = 1.8f + Time.fixedTime;
    }
    private void FixedUpdate()
    {
        if(Time.fixedTime > fTime)
        {
            Destroy(gameObject);
        }
    }
    protected virtual void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "TankP" || col.gameObject.tag == "Tank")
        {
            Unit temp = col.gameObject.GetComponent<Unit>();
            if (temp)
            {
                temp.ReceiveDemage(25);
            }
        }
        else if (col.gameObject.tag == "Water" || col.gameObject.tag == "Brick")
        {
            Destroy(col.gameObject);
        }
    }

    protected virtual void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Green")
        {
            Destroy(col.gameObject);
        }
    }
}
