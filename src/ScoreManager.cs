/*
 * Tracks gold collected and the run's countdown, and shows both on UI texts each fixed step. At
 * game over it stores the best gold total in PlayerPrefs. Time is held as whole seconds plus a
 * hundredths counter. Update runs the counter down and refills it from seconds, broadcasting
 * "three time warning" as each of the last three seconds begins.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {
	private float currentSecTime;
	private float currentMilliTime;
	private uint currentGold;
    /// <summary>
    /// Shared with Obtainables, which increments it, and GameManager, which resets it; AudioManager
    /// reads it to pick the coin sound.
    /// </summary>
    public static int Combo;
	public GameObject goldUI,timeUI,millitimeUI;
	private Text goldText,timeText,millitimeText;
	private bool _tick;
	public float initialTime = 5f,seconds = 5f,miliseconds;
	public GameObject GameOverScore;
	private Text _gameOverScoreText;
	public GameObject BestScore;
	private Text _bestScoreText;
	private bool onesecflag = false,twosecflag = false,threesecflag = false;
	// Use this for initialization
	void Awake () {
        Combo = 0;
		_tick = false;
		//Setting UI Object
		goldText = goldUI.GetComponent<Text>();
		timeText = timeUI.GetComponent<Text>();
		millitimeText = millitimeUI.GetComponent<Text>();
		initScoreAndTime();
		_gameOverScoreText = GameOverScore.GetComponent<Text>();
		_bestScoreText = BestScore.GetComponent<Text>();
		Messenger.AddListener("reset time flags",resetTimeFlag);
		Messenger.MarkAsPermanent("reset time flags");
	}
    void initScoreAndTime()
    {
        seconds = initialTime;
		currentGold = 0;
    }
	public void scoreStart(){
		initScoreAndTime();
		_tick = true;
	}
	public void addTime(float sec){
		seconds +=  sec;
	}
	public void addGold(uint amount){
		currentGold +=amount;
	}
	public void InitScoreUI()
	{
		_gameOverScoreText.text = currentGold.ToString();
		if(currentGold > PlayerPrefs.GetInt("BestScore"))
		{
			PlayerPrefs.SetInt("BestScore",(int)currentGold);
			Debug.Log("New Best");
            Kongregate.SubmitStatistic("BestScore",(int)currentGold);
		}
		_bestScoreText.text = PlayerPrefs.GetInt("BestScore").ToString();
	}
	void resetTimeFlag()
	{
		onesecflag = false;
		twosecflag = false;
		threesecflag = false;
	}
	void Update(){
		if(_tick)
		{
			// Borrowing a second: from 5 seconds, the first tick gives 4 seconds and 100
			// hundredths, so the clock reads 4.99… and runs out about five seconds later.
			if(miliseconds <= 0)
			{
				if(seconds > 0)
				{
					seconds -=1;
					miliseconds = 100;
				}
				else
				{
					miliseconds = 0;
				}
			}
            // These equality tests need seconds to hold whole values, which is true while
            // initialTime and every added time are whole. The flags, cleared by "reset time
            // flags", make each warning fire once.
            if(!threesecflag && seconds == 2)
            {
                threesecflag = true;
                Messenger.Broadcast<int>("three time warning",3);
            }
			if(!twosecflag && seconds == 1)
			{
				twosecflag = true;
				Messenger.Broadcast<int>("three time warning",2);
			}
			if(!onesecflag && seconds == 0)
			{
				onesecflag = true;
				Messenger.Broadcast<int>("three time warning",1);
			}
			if(miliseconds > 0)
				miliseconds -= Time.deltaTime*100;
		}
	}

	// Update is called once per frame
	void FixedUpdate() {
		
		goldText.text = currentGold.ToString();
		timeText.text = ((int)seconds).ToString();
		// Hundredths are truncated for display, so 57.9 shows as ".57".
		millitimeText.text = "."+((int)miliseconds).ToString();
	}
}
