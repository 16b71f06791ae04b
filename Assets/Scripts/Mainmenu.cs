/*
 * Switches the main menu between the menu panel and the level selection panel by toggling which
 * one is active, and opens fixed external store pages from buttons.
 */
using UnityEngine;

public class Mainmenu : MonoBehaviour
{

	public GameObject menuObject;
	public GameObject levelSelection;
	// Use this for initialization
	void Start ()
	{
		// Time scale carries over between scenes, so it is reset to 1 here to keep the menu
		// running at normal speed.
		Time.timeScale = 1;
		menuObject.SetActive (true);
		levelSelection.SetActive (false);
	}
	public void Play ()
	{
		menuObject.SetActive (false);
		levelSelection.SetActive (true);
	}
	public void MoreGames()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
	}
	public void ShareGames()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.mad.armored.racing&hl=en");
	}
	public void Setting ()
	{
		menuObject.SetActive (false);
		levelSelection.SetActive (true);
	}
	public void Back ()
	{
		menuObject.SetActive (true);
		levelSelection.SetActive (false);
	}
}
