/*
 * Swaps menu screens by parking the current one 2048 units to the right and moving the new one to
 * the origin. Start loads lifetime goals and shots and shows their accuracy. The game-mode entries
 * set GameManager.gamePlay before loading the scene, so that scene can read the chosen mode.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	public GameObject kickOffScreen;
	public GameObject optionScreen;
	public GameObject statisticScreen;
	public GameObject mainScreen;
	public GameObject loadingScreen;
	
	public UILabel soundOnOff;
	public UILabel allGoal;
	public UILabel allShoot;
	public UILabel allAccuracy;
	
	private GameObject currentScreen;
	
	/// <summary>
	/// Flips the flag, the UI volume and the label together, so all three stay in step.
	/// </summary>
	void SounOnOff()
	{
		if(GameManager.SoundOn == true)
		{
			NGUITools.soundVolume = 0f;
			GameManager.SoundOn = false;
			soundOnOff.text = "SOUND OFF";
		}
		else if(GameManager.SoundOn == false)
		{
			NGUITools.soundVolume  = 1f;
			GameManager.SoundOn = true;
			soundOnOff.text = "SOUND ON";
		}
	}
	
	void GotoStatisticScreen()
	{
		// currentScreen must already hold the visible screen, which Start sets to mainScreen.
		currentScreen.transform.position = Vector3.right*2048;
		currentScreen = statisticScreen;
		currentScreen.transform.position = Vector3.zero;
	}
	
	
	void GotoKickOffScreen()
	{
		// Shows the preloaded ad before switching screens.
		ShowStartAppAds();
		currentScreen.transform.position = Vector3.right*2048;
		currentScreen = kickOffScreen;
		currentScreen.transform.position = Vector3.zero;
	}
	
	void GotoOptionsScreen()
	{
		currentScreen.transform.position = Vector3.right*2048;
		currentScreen = optionScreen;
		currentScreen.transform.position = Vector3.zero;
	}
	
	void GotoMainScreen()
	{
		currentScreen.transform.position = Vector3.right*2048;
		currentScreen = mainScreen;
		currentScreen.transform.position = Vector3.zero;
	}
	
	void GotoKickOffGame()
	{
		currentScreen.transform.position = Vector3.right*2048;
		currentScreen = loadingScreen;
		currentScreen.transform.position = Vector3.zero;
		// The mode must be set before the load for the new scene to see it.
		GameManager.gamePlay = GameManager.GamePlay.KickOff;
		Application.LoadLevel("Stadium2");
	}
	
	void GotoTimeAttackGame()
	{
		currentScreen.transform.position = Vector3.right*2048;
		currentScreen = loadingScreen;
		currentScreen.transform.position = Vector3.zero;
		GameManager.gamePlay = GameManager.GamePlay.TimeAttack;
		Application.LoadLevel("Stadium2");
	}
	
	void GotoTraining()
	{
		currentScreen.transform.position = Vector3.right*2048;
		currentScreen = loadingScreen;
		currentScreen.transform.position = Vector3.zero;
		Application.LoadLevel("Training");
	}
 	
	void Start () 
	{
		GameManager.gameOver = false;
		currentScreen = mainScreen;
		GameManager.allTimeGoal = PlayerPrefs.GetInt("Goal");
		GameManager.allTimeShoot = PlayerPrefs.GetInt("Shoot");
		// Adding 1 avoids division by zero, and integer division truncates: 7 goals on 19 shots
		// gives 700/20 = 35%, and no shots gives 0%.
		int allAc = (GameManager.allTimeGoal*100)/(1+GameManager.allTimeShoot);
		allGoal.text = GameManager.allTimeGoal.ToString();
		allShoot.text = GameManager.allTimeShoot.ToString();
		allAccuracy.text = allAc.ToString()+"%";
		StartApp.StartAppWrapper.loadAd();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void ShowStartAppAds()
	{
		// Loads the next ad right after showing one, so one is ready for the next call.
		StartApp.StartAppWrapper.showAd();
		StartApp.StartAppWrapper.loadAd();
	}
}
