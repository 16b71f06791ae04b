using UnityEngine;

public class Explosive : MonoBehaviour
{
    // Weapon.Fire copies its Damage and Force here on each projectile it launches.
    public int damage;
    public int force;
}
