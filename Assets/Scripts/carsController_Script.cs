/*
 * Turns the lap and checkpoint counters of a player car and five rival cars into progress scores,
 * ranks the player against the rivals, and draws position, lap and wrong-way text on a
 * resolution-scaled GUI. Start resets the static counters and finds the player car and the sorted
 * checkpoints. Each Update then converts laps to score offsets, ranks the player, builds the lap
 * text and checks heading, in that order. OnGUI draws the strings those steps produced. The class
 * resets and reads the lap and checkpoint counters but never increments them.
 */
using UnityEngine;

[System.Serializable]
public class carsController_Script : MonoBehaviour
{
    /// <summary>
    /// Reference resolution for the GUI. OnGUI divides the screen size by these values, so every
    /// label Rect is laid out in 1024x768 units; a 2048-pixel-wide screen gives scale.x = 2.
    /// </summary>
    float originalWidth = 1024f;
    float originalHeight = 768f;
    private Vector3 scale;
    public GUISkin skin;
    public GameObject playerCar;
    public GameObject[] enemyCarArray;
    /// <summary>
    /// Holds the five rival scores at indexes 0 to 4, rewritten and re-sorted every frame by
    /// displayPositions.
    /// </summary>
    public UnityScript.Lang.Array positionArray = new UnityScript.Lang.Array();

    public GameObject[] checkPointsArray;
    /// <summary>
    /// Static lap counts, shared by every instance of this class and left out of serialization.
    /// </summary>
    [System.NonSerialized]
    public static int player_lapCount;
    [System.NonSerialized]
    public static int enemy1_lapCount;
    [System.NonSerialized]
    public static int enemy2_lapCount;
    [System.NonSerialized]
    public static int enemy3_lapCount;
    [System.NonSerialized]
    public static int enemy4_lapCount;
    [System.NonSerialized]
    public static int enemy5_lapCount;
    /// <summary>
    /// Lap count converted to a score offset of 1200 per lap by manageCarLaps, then added to the
    /// checkpoint counter in displayPositions.
    /// </summary>
    public int player_lapCountCheck;
    public int enemy1_lapCountCheck;
    public int enemy2_lapCountCheck;
    public int enemy3_lapCountCheck;
    public int enemy4_lapCountCheck;
    public int enemy5_lapCountCheck;
    [System.NonSerialized]
    public static int player_checkPoint;
    [System.NonSerialized]
    public static int enemy1_checkPoint;
    [System.NonSerialized]
    public static int enemy2_checkPoint;
    [System.NonSerialized]
    public static int enemy3_checkPoint;
    [System.NonSerialized]
    public static int enemy4_checkPoint;
    [System.NonSerialized]
    public static int enemy5_checkPoint;
    /// <summary>
    /// Despite the name, this holds the player's progress score (checkpoint plus lap offset), not a
    /// rank.
    /// </summary>
    [System.NonSerialized]
    public static int player_Postion;
    [System.NonSerialized]
    public static int enemy1_Postion;
    [System.NonSerialized]
    public static int enemy2_Postion;
    [System.NonSerialized]
    public static int enemy3_Postion;
    [System.NonSerialized]
    public static int enemy4_Postion;
    [System.NonSerialized]
    public static int enemy5_Postion;
    /// <summary>
    /// Built during Update and only drawn in OnGUI. positionText stays null until one ranking
    /// branch matches.
    /// </summary>
    string positionText;
    string lapText;
    string wrongWayText;
    public GUIStyle randomTextStyle;
    public GUIStyle speedTextStyle;


    /// <summary>
    /// Static fields keep their values between scene loads, so every counter is zeroed here before
    /// a new race starts.
    /// </summary>
    public virtual void Start() 
    {



        player_lapCount = 0;
        enemy1_lapCount = 0;
        enemy2_lapCount = 0;
        enemy3_lapCount = 0;
        enemy4_lapCount = 0;
        enemy5_lapCount = 0;
        player_lapCountCheck = 0;
        enemy1_lapCountCheck = 0;
        enemy2_lapCountCheck = 0;
        enemy3_lapCountCheck = 0;
        enemy4_lapCountCheck = 0;
        enemy5_lapCountCheck = 0;
        player_checkPoint = 0;
        enemy1_checkPoint = 0;
        enemy2_checkPoint = 0;
        enemy3_checkPoint = 0;
        enemy4_checkPoint = 0;
        enemy5_checkPoint = 0;
        player_Postion = 0;
        enemy1_Postion = 0;
        enemy2_Postion = 0;
        enemy3_Postion = 0;
        enemy4_Postion = 0;
        enemy5_Postion = 0;
        playerCar = GameObject.FindWithTag("Player");

        checkPointsArray = GameObject.FindGameObjectsWithTag("checkPoints");
        // wrongWayIndication only reads element 0 of this sorted array.
        checkPointsArray = SortingGO_Script.SortArray(checkPointsArray);

    }

	
	public virtual void Update() 
    {


        // manageCarLaps must run before displayPositions so that the scores use this frame's lap
        // offsets.
        manageCarLaps();
        displayPositions();
        displayLaps();
        wrongWayIndication();


    }

    public virtual void manageCarLaps() 
    {
        

        // Maps laps 0 to 4 to offsets 0 to 4800. A lap count outside 0 to 4 matches no case and
        // keeps the previous offset, so lap 5 stays at 4800. A later lap outranks an earlier one
        // as long as checkpoint counters stay below 1200.
        switch (player_lapCount)
        {
            case 0:
                player_lapCountCheck = 0;
                break;
            case 1:
                player_lapCountCheck = 1200;
                break;
            case 2:
                player_lapCountCheck = 2400;
                break;
            case 3:
                player_lapCountCheck = 3600;
                break;
            case 4:
                player_lapCountCheck = 4800;
                break;
        }

        // Same lap-to-offset mapping for each rival.
        switch (enemy1_lapCount)
        {
            case 0:
                enemy1_lapCountCheck = 0;
                break;
            case 1:
                enemy1_lapCountCheck = 1200;
                break;
            case 2:
                enemy1_lapCountCheck = 2400;
                break;
            case 3:
                enemy1_lapCountCheck = 3600;
                break;
            case 4:
                enemy1_lapCountCheck = 4800;
                break;
        }

        switch (enemy2_lapCount)
        {
            case 0:
                enemy2_lapCountCheck = 0;
                break;
            case 1:
                enemy2_lapCountCheck = 1200;
                break;
            case 2:
                enemy2_lapCountCheck = 2400;
                break;
            case 3:
                enemy2_lapCountCheck = 3600;
                break;
            case 4:
                enemy2_lapCountCheck = 4800;
                break;
        }

        switch (enemy3_lapCount)
        {
            case 0:
                enemy3_lapCountCheck = 0;
                break;
            case 1:
                enemy3_lapCountCheck = 1200;
                break;
            case 2:
                enemy3_lapCountCheck = 2400;
                break;
            case 3:
                enemy3_lapCountCheck = 3600;
                break;
            case 4:
                enemy3_lapCountCheck = 4800;
                break;
        }

        switch (enemy4_lapCount)
        {
            case 0:
                enemy4_lapCountCheck = 0;
                break;
            case 1:
                enemy4_lapCountCheck = 1200;
                break;
            case 2:
                enemy4_lapCountCheck = 2400;
                break;
            case 3:
                enemy4_lapCountCheck = 3600;
                break;
            case 4:
                enemy4_lapCountCheck = 4800;
                break;
        }

        switch (enemy5_lapCount)
        {
            case 0:
                enemy5_lapCountCheck = 0;
                break;
            case 1:
                enemy5_lapCountCheck = 1200;
                break;
            case 2:
                enemy5_lapCountCheck = 2400;
                break;
            case 3:
                enemy5_lapCountCheck = 3600;
                break;
            case 4:
                enemy5_lapCountCheck = 4800;
                break;
        }
      




    }

    public virtual void displayLaps()
    {
        // The total lap count is SelectLevel plus one. With SelectLevel 2 and player_lapCount 1
        // this gives "Lap:1/3".
        lapText = "Lap:" + (player_lapCount.ToString() + "/") + (PlayerPrefs.GetInt("SelectLevel") + 1);
    }

    public virtual void displayPositions()
    {

        // Example: lap 1 (offset 1200) with checkpoint counter 7 gives a score of 1207.
        player_Postion = player_checkPoint + player_lapCountCheck;
        positionArray[0] = enemy1_checkPoint + enemy1_lapCountCheck;
        positionArray[1] = enemy2_checkPoint + enemy2_lapCountCheck;
        positionArray[2] = enemy3_checkPoint + enemy3_lapCountCheck;
        positionArray[3] = enemy4_checkPoint + enemy4_lapCountCheck;
        positionArray[4] = enemy5_checkPoint + enemy5_lapCountCheck;
        // The reads below treat index 4 as the highest rival score and index 0 as the lowest.
        positionArray.sort();
        var firstRivalScore = (int)positionArray[4];
        var secondRivalScore = (int)positionArray[3];
        var thirdRivalScore = (int)positionArray[2];
        var fourthRivalScore = (int)positionArray[1];
        var fifthRivalScore = (int)positionArray[0];

        // The rank is set by which pair of neighbouring rival scores the player's score falls
        // between. Example: rivals 1300, 1250, 1207, 900, 10 and player 1210 give 3/6. Every
        // comparison is strict, so a tie with any rival matches no branch, and positionText and
        // PlayerPosition keep last frame's values.
        if (player_Postion > firstRivalScore)
        {
            positionText = "Pos:" + "1/6";
           // Written to PlayerPrefs on every frame where a branch matches, so other scenes or
           // scripts can read the latest rank.
           PlayerPrefs.SetInt("PlayerPosition",1);
        }

        if (player_Postion < firstRivalScore && player_Postion > secondRivalScore)
        {
            positionText = "Pos:" + "2/6";
            PlayerPrefs.SetInt("PlayerPosition", 2);
        }

        if (player_Postion < secondRivalScore && player_Postion > thirdRivalScore)
        {
            positionText = "Pos:" + "3/6";
            PlayerPrefs.SetInt("PlayerPosition", 3);
        }

        if (player_Postion < thirdRivalScore && player_Postion > fourthRivalScore)
        {
            positionText = "Pos:" + "4/6";
            PlayerPrefs.SetInt("PlayerPosition", 4);
        }

        if (player_Postion < fourthRivalScore && player_Postion > fifthRivalScore)
        {
            positionText = "Pos:" + "5/6";
            PlayerPrefs.SetInt("PlayerPosition", 5);
        }

        if (player_Postion < fifthRivalScore)
        {
            positionText = "Pos:" + "6/6";
            PlayerPrefs.SetInt("PlayerPosition", 6);
        }
    }



    public virtual void wrongWayIndication()
    {

  


        // The dot product of the two unit forward vectors is the cosine of the angle between them.
        // It goes negative when the player's heading is more than 90 degrees from the first
        // checkpoint's forward axis, whichever checkpoint the player is near.
        if (Vector3.Dot(checkPointsArray[0].transform.forward, playerCar.transform.forward) >= 0)
        {
            wrongWayText = "";
        }
        else
            wrongWayText = "Wrong Way";
    }

    public virtual void OnGUI()
    {
        // Screen.width is an int, but originalWidth is a float, so the division keeps its
        // fraction.
        scale.x = Screen.width / originalWidth;
        scale.y = Screen.height / originalHeight; // calculate hor/vert scale
        scale.z = 1;
        Matrix4x4 svMat = GUI.matrix; // save current matrix
        // substitute matrix - only scale is altered from standard
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
        GUI.skin = skin;
        // These sizes are assigned to the shared skin asset on every OnGUI call.
        GUI.skin.button.fontSize = 30;
        GUI.skin.label.fontSize = 40;
        // All three labels are hidden whenever any of the pause, gameOver or missionComplete flags
        // is non-zero.
        if (PlayerPrefs.GetInt("pause") == 0 && PlayerPrefs.GetInt("gameOver") == 0 && PlayerPrefs.GetInt("missionComplete") == 0)
        {
            // Before any ranking branch has matched, 1/6 is shown as the default position.
            if(positionText == null)
               GUI.Label(new Rect(10,290,100,50), "Pos:" +"1/6" , randomTextStyle);
            else
                GUI.Label(new Rect(10,290,100,50), positionText , randomTextStyle);

            GUI.Label(new Rect(450,290,100,50), wrongWayText , randomTextStyle);

            GUI.Label(new Rect(900,290,100,50), lapText , randomTextStyle);
        }
        // Restoring the saved matrix keeps this scale from affecting GUI drawn later by other
        // scripts.
        GUI.matrix = svMat; // restore matrix

    }



}
