/*
 * Runs one play scene. Start hides the game-over and quit menus, clears gameOver, restores time
 * scale and enables the mode component picked by the static gamePlay. Each frame it shows the goal
 * count, opens the quit menu on Android's back key, and once gameOver is set shows the game-over
 * screen and schedules a return to the menu after five seconds.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
    public static bool SoundOn=true;
	public GameObject quitMenu;

	public static bool gameOver = false;

	public GameObject gameOverScreen;

	public static int allTimeShoot;
	public static int allTimeGoal;

    public enum GamePlay{
		KickOff,
		TimeAttack
	}

	public static GamePlay gamePlay;

	public static int lastShoot = 0;
	public static int goal = 0;

	public UILabel labelScore;

	public GameObject howToPlay;
	void ShowHowToPlay ()
	{
	    howToPlay.GetComponent<TweenScale>().Play(false);
	}
	
   	void HideHowToPlay ()
	{
	    howToPlay.GetComponent<TweenScale>().Play(true);
	}

	public static void GotoMenu()
	{
	    // The statics outlive scene loads, so the round's shots and goals are folded into the
	    // all-time totals and zeroed before both totals are saved in PlayerPrefs.
	    allTimeShoot += lastShoot;
		allTimeGoal += goal;
		lastShoot=0;
		goal=0;
		PlayerPrefs.SetInt("Shoot",allTimeShoot);
		PlayerPrefs.SetInt("Goal",allTimeGoal);
		Application.LoadLevel("Menu");
	}
	
	
	
    void GotoMenuFromGame()
	{
		AudioListener.volume = 1f;
	    GotoMenu();
	}

	// Use this for initialization
	void Start () {
		
	    gameOverScreen.SetActive(false);
		gameOver = false;
		quitMenu.SetActive(false);
		Application.targetFrameRate=60;

		Time.timeScale = 1;

	    if(gamePlay==GamePlay.KickOff)
		{
			GetComponent<AHShootKickOff>().enabled = true;
		}else if(gamePlay==GamePlay.TimeAttack)
		{
			GetComponent<AHShootTimeAttack>().enabled = true;
		}
	}
	

    
	// Update is called once per frame
	void Update () {

		labelScore.text = "Goals : "+goal.ToString();

		if(Input.GetKeyDown(KeyCode.Escape) && Application.platform== RuntimePlatform.Android){
			Invoke("QuitGameMenu",0f);
		}

	    if(gameOver){
			gameOverScreen.SetActiveRecursively(true);
		    Invoke("GotoMenuFromGame",5f);
		}

	}
	
	void QuitGameMenu ()
	{
		AudioListener.volume = 0f;
	    // A time scale of 0 pauses the round until ResumeGame sets it back to 1.
	    Time.timeScale = 0f;
		quitMenu.SetActiveRecursively(true);
	}
	
	void ResumeGame ()
	{
		AudioListener.volume = 1f;
		Time.timeScale = 1f;
		quitMenu.SetActiveRecursively(false);
	}
}
