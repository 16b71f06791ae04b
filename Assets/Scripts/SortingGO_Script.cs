using UnityEngine;

public class SortingGO_Script : MonoBehaviour
{
    // Orders the objects by name (ordinal), so checkpoints named in track order come back in that order.
    public static GameObject[] SortArray(GameObject[] objects)
    {
        System.Array.Sort(objects, (a, b) => string.CompareOrdinal(a.name, b.name));
        return objects;
    }
}
