/*
 * Shows which of eight levels are unlocked and starts the chosen one. Start seeds the unlock keys
 * for levels 2 to 8 in PlayerPrefs and hides every unlocked button. Update then polls those keys
 * each frame and swaps locked buttons for unlocked ones. A level button stores a zero-based index
 * under SelectLevel, shows a loading spinner and loads the CarSelection scene.
 */
using UnityEngine;

public class MissionSelection_Script : MonoBehaviour
{
	/// <summary>
	/// Index i belongs to level i+2, so Level2 is index 0. Both arrays need at least seven entries,
	/// or LevelHandler throws once a key reads 1.
	/// </summary>
	public GameObject[] UnLockedButton;
	public GameObject[] LockedButton;
	public int setPreferences;

	void Start ()
	{
		// Unlock keys are written as 0 (locked) only on the first start, so saved unlocks stay.
		setPreferences = 0;
		// Level2 serves as the marker that all seven keys already exist.
		if (!PlayerPrefs.HasKey ("Level2")) {
			SetPrefernce ();
		}
		for (int i = 0; i < UnLockedButton.Length; i++) {
			UnLockedButton [i].SetActive (false);
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		LevelHandler ();
	}
	

	
	/// <summary>
	/// A key of 1 shows the unlocked button and hides the locked one. Any other value leaves both
	/// untouched, so nothing is re-locked here.
	/// </summary>
	void LevelHandler ()
	{
		if (PlayerPrefs.GetInt ("Level2") == 1) {
			UnLockedButton [0].SetActive (true);
			LockedButton [0].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level3") == 1) {
			UnLockedButton [1].SetActive (true);
			LockedButton [1].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level4") == 1) {
			UnLockedButton [2].SetActive (true);
			LockedButton [2].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level5") == 1) {
			UnLockedButton [3].SetActive (true);
			LockedButton [3].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level6") == 1) {
			UnLockedButton [4].SetActive (true);
			LockedButton [4].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level7") == 1) {
			UnLockedButton [5].SetActive (true);
			LockedButton [5].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level8") == 1) {
			UnLockedButton [6].SetActive (true);
			LockedButton [6].SetActive (false);
		}
	

	}
		

	public void Level_Selection1 ()
	{
		// The stored index is the level number minus one, so level 1 is 0.
		PlayerPrefs.SetInt ("SelectLevel", 0);
		Loaderr();
		Application.LoadLevel("CarSelection");
	}
	public void Level_Selection2 ()
	{
		PlayerPrefs.SetInt ("SelectLevel", 1);
		Loaderr ();
		Application.LoadLevel("CarSelection");
	}
	public void Level_Selection3 ()
	{
		PlayerPrefs.SetInt ("SelectLevel", 2);
		Loaderr ();
		Application.LoadLevel("CarSelection");
	}
	public void Level_Selection4 ()
	{
		PlayerPrefs.SetInt ("SelectLevel", 3);
		Loaderr ();
		Application.LoadLevel("CarSelection");
	}
	public void Level_Selection5 ()
	{
		PlayerPrefs.SetInt ("SelectLevel", 4);
		Loaderr ();
		Application.LoadLevel("CarSelection");
	}
	public void Level_Selection6 ()
	{
		PlayerPrefs.SetInt ("SelectLevel", 5);
		Loaderr ();
		Application.LoadLevel("CarSelection");
	}
	public void Level_Selection7 ()
	{
		PlayerPrefs.SetInt ("SelectLevel", 6);
		Loaderr ();
		Application.LoadLevel("CarSelection");
	}
	public void Level_Selection8 ()
	{
		PlayerPrefs.SetInt ("SelectLevel", 7);
		Loaderr ();
		Application.LoadLevel("CarSelection");
	}
	void Loaderr ()
	{
		
		// Shows a small Android spinner while the scene loads.
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator ();
		
	}
	void SetPrefernce ()
	{
		// All seven keys get the same value, which Start sets to 0.
		PlayerPrefs.SetInt ("Level2", setPreferences);
		PlayerPrefs.SetInt ("Level3", setPreferences);
		PlayerPrefs.SetInt ("Level4", setPreferences);
		PlayerPrefs.SetInt ("Level5", setPreferences);
		PlayerPrefs.SetInt ("Level6", setPreferences);
		PlayerPrefs.SetInt ("Level7", setPreferences);
		PlayerPrefs.SetInt ("Level8", setPreferences);
	}
}
