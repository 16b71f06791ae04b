using UnityEngine;

public class Health : MonoBehaviour
{
    public int health = 100;

    // Weapon.Fire calls this on whatever its ray hits.
    public void ReduceHealth(int damage)
    {
        health -= damage;
    }
}
