using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The warning line under GameScreen: the seconds left when time runs low, "+N" when a clock adds
/// time, and nothing once cleared.
/// </summary>
public class WarningText : MonoBehaviour {

	private Text _text;

	void Start () {
		_text = GetComponent<Text>();
		Messenger.AddListener<int>("three time warning",showWarning);
		Messenger.AddListener<int>("up time",showUpTime);
		Messenger.AddListener("clear warning text",clearText);
	}
	void showWarning(int secondsLeft)
	{
		_text.text = secondsLeft.ToString();
	}
	void showUpTime(int bonus)
	{
		_text.text = "+"+bonus.ToString();
	}
	void clearText()
	{
		_text.text = "";
	}
}
