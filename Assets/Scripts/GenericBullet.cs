using UnityEngine;

public class GenericBullet : MonoBehaviour
{
    // Weapon.Fire sets the hit on a bullet that it spawns for a raycast that hits.
    public RaycastHit target;
}
