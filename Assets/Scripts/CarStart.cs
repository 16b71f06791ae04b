using UnityEngine;

public class CarStart : MonoBehaviour
{
    [Header("Select All the Cars")]
    public GameObject[] car;

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < car.Length; i++)
        {
            // An unset key reads as 0, picking the first car; an out-of-range index leaves every
            // car hidden.
            if (PlayerPrefs.GetInt("SelectedCar") == i)
            {
                car[i].SetActive(true);
                car[i].GetComponent<CarControllerV2>().canControl = true;
            }
            else
            {
                car[i].SetActive(false); //Non-Selected cars not visible on the scene since only one car is on the scene at a time
            }
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
}
