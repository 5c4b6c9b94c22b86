/*
 * Spawns one enemy tank at this position whenever its timer runs out, choosing a type and then a
 * colour with two weighted rolls. Tanks holds N = Tanks.Length / ChanceType.Length prefabs per
 * type in a row, and ChanceColor uses the same indices.
 */
using UnityEngine;
/// <summary>
/// Поля спавна приватива.
/// </summary>
public class EnemySpawns : MonoBehaviour
{
    public GameObject[] Tanks;
    public float[] ChanceType;
    public float[] ChanceColor;
    private float fTime;
    // Start is called before the first frame update
    void Start()
    {
    }

    void FixedUpdate()
    {
        if (fTime < Time.fixedTime)
        {
            // Random.Range with int arguments excludes the upper bound, so each roll is one of
            // 0.01 to 1.00.
            float ChanceT = Random.Range(1, 101) / 100f;
            float ChanceC = Random.Range(1, 101) / 100f;
            float Chance = 0;
            for (int i = 0; i < ChanceType.Length; i++)
            {
                // Walks cumulative bands: with ChanceType {0.5, 0.5} and 4 tanks (N = 2), a roll
                // of 0.7 misses [0, 0.5] and lands in [0.5, 1.0], choosing type 1 with prefabs 2
                // and 3.
                if (ChanceT >= Chance && ChanceT <= Chance + ChanceType[i])
                {
                    // Chance is reset so the same running total can walk the colour bands of the
                    // chosen type.
                    Chance = 0;
                    int N = Tanks.Length / ChanceType.Length;
                    for(int j = 0; j < N; j++)
                    {
                        if (ChanceC > Chance && ChanceC <= Chance + ChanceColor[i*N + j])
                        {
                            Instantiate(Tanks[i*N + j], new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
                            break;
                        }
                        else
                        {
                            Chance += ChanceColor[i*N + j];
                        }
                    }
                    // The next spawn comes 15 to 19 s later. If no type band matches, this line is
                    // never reached and the roll repeats on the next step.
                    fTime = Random.Range(15, 20) + Time.fixedTime;
                    break;
                }
                else
                {
                    Chance += ChanceType[i];
                }
            }
        }
    }
}
