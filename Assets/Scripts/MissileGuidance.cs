using UnityEngine;

public class MissileGuidance : MonoBehaviour
{
    // Weapon.Fire hands on its locked target and lock settings to each projectile it launches.
    public GameObject target;
    public Transform owner;
    public string[] enemyTags;
    public bool lockTarget;
    public float lockDistance;
}
