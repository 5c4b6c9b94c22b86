using UnityEngine;

public class Unit : MonoBehaviour
{
    protected int lives;
    protected int ball;
    protected float[] dropChance;
    protected GameObject[] items;
    protected GameObject exp;
    public virtual int Lives
    {
        get { return lives; }
        set { lives = value; }
    }

    public virtual GameObject[] Drops
    {
        get { return items; }
        set { items = value; }
    }

    public virtual float[] DropChance
    {
        get { return dropChance; }
        set { dropChance = value; }
    }

    public virtual int Ball
    {
        get { return ball; }
        set { ball = value; }
    }
    public virtual GameObject Explosion
    {
        get { return exp; }
        set { exp = value; }
    }
    public virtual void ReceiveDemage(int Damage)
    {
        Lives -= Damage;

        if (Lives <= 0)
        {
            Die();
        }
    }

    public virtual void Die()
    {
        Instantiate(Explosion, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);

        Drop();

        PointForMonster();

        Destroy(gameObject);
    }
    public virtual void Drop()
    {
        // Values run 0.00 to 1.00 in steps of 0.01.
        float random = Random.Range(0, 101)/100f; // переменная, которая будет в себя принимать случайные значения 
                                    //от 0 до 1 (под шансы предметов)

        float tempChance = 0;
        // Chances are laid end to end: with 0.2 and 0.3, a roll of 0.1 drops item 0 and 0.4 drops
        // item 1; a roll landing exactly on a shared edge such as 0.2 drops only item 1. DropChance
        // must be at least as long as Drops.
        for (int i = 0; i < Drops.Length; i++)
        {
            if (random >= tempChance && random < tempChance + DropChance[i])
            {
                Instantiate(Drops[i], new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
            }
            tempChance += DropChance[i];
        }
    }   

    /// <summary>
    /// Adds this unit's Ball value to the static score when it dies.
    /// </summary>
    protected void PointForMonster()
    {
        scoreUpdate.score += Ball;
    }
}
