/*
 * The three phases GameManager switches between: menu, play and game over.
 */
using UnityEngine;

public enum GameState
{
	Menu,
	Game,
	GameOver
}
