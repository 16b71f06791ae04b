using UnityEngine;

public class CarControllerV2 : MonoBehaviour
{
    // CarStart sets this on the selected car only.
    public bool canControl;
}
