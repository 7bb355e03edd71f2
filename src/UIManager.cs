/*
 * Shows one of the menu, game and game-over screens for the given state name. The shared Panel is
 * visible behind the menu and game-over screens and hidden during play. Any other name changes
 * nothing.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {

	public GameObject MenuScreen;
	public GameObject GameScreen;
	public GameObject GameOverScreen;
	public GameObject Panel;
	// Use this for initialization
	void Start () {
	
	}
	public void ChangeUI(string State)
	{
		if(State == "Menu")
		{
			MenuScreen.SetActive(true);
			GameScreen.SetActive(false);
			GameOverScreen.SetActive(false);
			Panel.SetActive(true);

		}
		else if(State == "Game")
		{
			MenuScreen.SetActive(false);
			GameScreen.SetActive(true);
			GameOverScreen.SetActive(false);
			Panel.SetActive(false);
		}
		else if(State == "GameOver")
		{
			MenuScreen.SetActive(false);
			GameScreen.SetActive(false);
			GameOverScreen.SetActive(true);
			Panel.SetActive(true);
		}
	}
}
