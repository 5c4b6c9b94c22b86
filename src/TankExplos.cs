using UnityEngine;
/// <summary>
/// взрыв вражеского танка при умирании.
/// </summary>
public class TankExplos : MonoBehaviour
{
    private float fTime;
    private void Awake()
    {
        // The wreck effect lasts 0.5 seconds.
        fTime = 0.5f + Time.fixedTime;
    }
    private void FixedUpdate()
    {
        if (Time.fixedTime > fTime)
        {
            Destroy(gameObject);
        }
    }
}
