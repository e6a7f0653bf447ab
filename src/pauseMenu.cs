/*
 * Runs the race's pause, finish and game-over flow. Awake reads the level number and finds the
 * input, ranking and overlay objects. Each frame, Update toggles pause from input or the tutorial
 * and drives Time.timeScale and audio pause from display. It also detects the final lap, counts
 * down after the player dies, and carries out a requested level load. OnGUI polls the overlay
 * buttons and only records a choice in loadLevel and buttonTriggered, which the next Update acts
 * on.
 */
using UnityEngine;
using System;

public class pauseMenu : MonoBehaviour
{
	public bool display;
	public GameObject playerCar;
	public bool leaveTimeScaleAlone;
	public bool displayRaceOver;
	public int lapCount = 3;
	public float deathTime = 5.0f;
	private bool triggeredWinDelay = false;
	private bool m_bDisplayGameOver = false;
	private float curDeathTime;
	private ACInput input;
	private int buttonTriggered = 0;
	private int firstPlacePoints = 2000;
	private int secondPlacePoints = 1000;
	private bool isLoadingLevel = false;
	private ranking rankScript;
	public float physicsTimeStep = 0.02f;
	private int loadLevel = -1;
	private bool poppedUpTutorial = false;
	private int currentlyLoadedLevel = 1;
	private bool needShowPauseButtons = false;
	private float showPauseButtonsTime = 0;
	private bool isMuted = false;
	public AudioClip m_WinAudio;
	public AudioClip m_LoseAudio;
	private AudioSource m_AudioSourceNonLoop;
	private GameOverlayObject gameOverlayObject;
	private bool showAdsOnPause = false;

	/// <summary>
	/// Pausing mid-race opens the pause menu. On resume, clearing isMuted lets Update pause audio
	/// again while time is still frozen.
	/// </summary>
	void OnApplicationPause(bool paused) {
		UnityEngine.Object[] smeshList = FindObjectsOfType(typeof(SkinnedMeshRenderer));
		foreach(SkinnedMeshRenderer smesh in smeshList)
		{
			smesh.sharedMesh.vertices = smesh.sharedMesh.vertices;
			smesh.sharedMesh.colors = smesh.sharedMesh.colors;
			smesh.sharedMesh.colors32 = smesh.sharedMesh.colors32;
			smesh.sharedMesh.uv = smesh.sharedMesh.uv;
		}

		if (paused && !IsGameOver()) {
			display = true;
			gameOverlayObject.SetPauseMode(display);
			gameOverlayObject.pauseButtons.ShowPause();
		}
		if (!paused) {
			isMuted = false;
		}
	}

	public void Start() {
		// Time.timeScale is global and survives scene loads, so a 0 left by a previous scene's
		// pause would otherwise carry over.
		Time.timeScale = 1;

		isMuted = false;

		m_AudioSourceNonLoop = gameObject.AddComponent<AudioSource>();
		m_AudioSourceNonLoop.playOnAwake = false;
		m_AudioSourceNonLoop.loop = false;

		ShowTutorial();
	}

	public void ShowTutorial(bool forceShow = false) {
		// A true result sets poppedUpTutorial, which makes the next Update toggle the pause menu
		// open as if pause had been pressed.
		poppedUpTutorial = Globals.ShowTutorial("LevelTutorial", "How To Play", "The large yellow button bottom right is stunts, red skull above that is brakes (turns off the gas), blue button is nitro, purple button is pause menu. Bottom left Red fist is to attack, the eye lets you see behind you and the camera switches angles!", forceShow);
	}

	public void Awake() {
		if (Application.loadedLevelName != null && Application.loadedLevelName != String.Empty) {
			// Expects the scene name to have a number as its second space-separated word, so
			// "Level 3" gives 3. A name without a space or with a non-number there throws.
			currentlyLoadedLevel = Int32.Parse(Application.loadedLevelName.Split(new Char [] {' '})[1]);
		}
		else {
			currentlyLoadedLevel = PlayerPrefs.GetInt("selectedLevel", 1);
		}

		input = (ACInput) FindObjectOfType(typeof(ACInput));
		rankScript = GameObject.Find("LevelControl").GetComponent<ranking>();
		gameOverlayObject = (GameOverlayObject) FindObjectOfType(typeof(GameOverlayObject));
	}

	public void Update() {
		// Real time is used because the end screens hold timeScale at 0.
		if (needShowPauseButtons && Time.realtimeSinceStartup >= showPauseButtonsTime) {
			ShowPauseButtons();

			needShowPauseButtons = false;
		}

		// Audio is paused while the pause menu freezes time, but not on end screens, which also
		// freeze time. isMuted limits writes to AudioListener.pause to the moments the state
		// changes.
		if (isMuted) {
			if (Time.timeScale == 1 || IsGameOver()) {
				AudioListener.pause = false;
				isMuted = false;
			}
		}

		if (!isMuted && Time.timeScale == 0 && !IsGameOver()) {
			AudioListener.pause = true;
			isMuted = true;
		}

		if (playerCar == null) {
			playerCar = GameObject.FindWithTag("player");
		}
		else if (rankScript && !triggeredWinDelay && !displayRaceOver && lapCount == rankScript.GetLap() - 1) {//finish line
			gameOverlayObject.ShowFinalCheckpointEffect();
			playerCar.GetComponent<ACPlayer>().setFullCamPos(3);
			CalculateWinScreen();
			if (!ACPrefsManager.GetRemoveAds()) {
				Globals.showAds();
			}
			if (!ACPrefsManager.GetRemoveFullAds()) {
				Globals.showFullScreenAd();
			}

			triggeredWinDelay=true;
			Invoke("DelayedRaceOver",1.5f);
		}

		if (playerCar!=null && IsGameOver()) {
			playerCar.GetComponent<SoundController>().Mute(true);
		}
		if (input.GetPause() || poppedUpTutorial) {
			showAdsOnPause = false;
			display = !display;
			gameOverlayObject.SetPauseMode(display);
			if (display) {
				gameOverlayObject.pauseButtons.ShowPause();
			}
			poppedUpTutorial = false;
		}
		// timeScale is rewritten every frame, so any value set elsewhere lasts only until the next
		// Update. isLoadingLevel keeps it at 1 once a load has started.
		if (display && !isLoadingLevel) {
			Time.timeScale = 0;
		}
		else {
			Time.timeScale = 1;
		}

		// Counts down in scaled time, so pausing suspends it. Mathf.Max lands exactly on 0, and
		// OnGameOver runs once because the nonzero check then stops further ticks.
		if (curDeathTime != 0) {
			curDeathTime = Mathf.Max(curDeathTime - Time.deltaTime, 0);
			if (curDeathTime == 0) {
				OnGameOver();
			}
		}

		// Value 0 loads scene 0. Value 1 attaches LoadSelectedLevel to the button buttonTriggered
		// names: 1 is left, 2 is middle, anything else is right. Resetting to -1 makes each
		// request run once.
		if (loadLevel > -1)
		{
			isLoadingLevel = true;
			if (loadLevel == 0)
			{
				Time.timeScale = 1.0f;
				Application.LoadLevel(0);
			}
			else if (loadLevel == 1)
			{
				if (buttonTriggered == 1)
				{
					gameOverlayObject.pauseButtons.leftButton.gameObject.AddComponent<LoadSelectedLevel>();
				}
				else if (buttonTriggered == 2)
				{
					gameOverlayObject.pauseButtons.middleButton.gameObject.AddComponent<LoadSelectedLevel>();
				}
				else
				{
					gameOverlayObject.pauseButtons.rightButton.gameObject.AddComponent<LoadSelectedLevel>();
				}
			}
			loadLevel = -1;
		}
	}

	public void DelayedRaceOver()
	{
		displayRaceOver = true;

		if (!ACPrefsManager.GetRemoveAds()) {
			Globals.showAds();
		}
	}

	public void OnGUI()
	{
		if (display) {
			// showAdsOnPause limits the showAds call to once per opening of the pause menu.
			if (!showAdsOnPause) {
				showAdsOnPause = true;
				Globals.showAds();
			}
			if (gameOverlayObject.pauseButtons.leftButton.IsClicked()) {
				Time.timeScale = 1.0f;
				loadLevel = 0;
				Globals.hideAds();
			}
			if (gameOverlayObject.pauseButtons.middleButton.IsClicked()) {
				staticscript.goStatic = false;
				loadLevel = 1;
				buttonTriggered = 2;
				Globals.hideAds();
			}
			if (gameOverlayObject.pauseButtons.rightButton.IsClicked()) {
				showAdsOnPause = false;
				display = false;
				gameOverlayObject.SetPauseMode(false);
				Globals.hideAds();
			}
		}

		// The end screens clear display on every GUI pass, so the pause menu cannot open over
		// them.
		if (displayRaceOver) {
			display = false;
			raceOver();
		}

		if (m_bDisplayGameOver) {
			display = false;
			GameOver();
		}
	}

	public void OnGameOver()
	{
		m_bDisplayGameOver = true;
		if (playerCar != null) {
			playerCar.GetComponent<ACPlayer>().setFullCamPos(3);
		}
		CalculateGameOverScreen();
		if (!ACPrefsManager.GetRemoveAds()) {
			Globals.showAds();
		}
		if (!ACPrefsManager.GetRemoveFullAds()) {
			Globals.showFullScreenAd();
		}
	}

	public void CalculateGameOverScreen() {
		playAudioClipNonLoop(m_LoseAudio);

		GameObject levelControl = GameObject.FindWithTag("level control");
		if (levelControl) {
			int curScore = levelControl.GetComponent<ranking>().GetPlayerScore();

			gameOverlayObject.SetPauseMode(true);
			gameOverlayObject.pauseButtons.ShowGameOver(curScore, ACPrefsManager.GetScore(currentlyLoadedLevel), ACPrefsManager.GetScore());

			if (!ACPrefsManager.GetRemoveAds()) {
				gameOverlayObject.pauseButtons.HideButtonsOnAd();
				needShowPauseButtons=true;
				showPauseButtonsTime=Time.realtimeSinceStartup+5.0f;
			}
		}
	}
	/// <summary>
	/// Example: first place with a ranking score of 3500 gives 5500, which adds 5 bonus bucks and
	/// unlocks "l" plus the next level number if not already owned.
	/// </summary>
	public void CalculateWinScreen() {
		playAudioClipNonLoop(m_WinAudio);

		GameObject levelControl = GameObject.FindWithTag("level control");
		if (levelControl) {
			int addScore = 0;
			if (rankScript.GetPlayerPosition() == 1) {
				addScore = firstPlacePoints;
			}
			else if (rankScript.GetPlayerPosition() == 2) {
				addScore = secondPlacePoints;
			}
			
			int curScore = levelControl.GetComponent<ranking>().GetPlayerScore() + addScore;
			int lastLevelScore = ACPrefsManager.GetScore(currentlyLoadedLevel);
			bool newTrackBestScore = false;

			// Only a better score replaces the stored level best, but the total score grows on
			// every win.
			if (curScore > lastLevelScore) {
				ACPrefsManager.SetScore(currentlyLoadedLevel, curScore);

				newTrackBestScore = true;
			}

			ACPrefsManager.IncrementScore(curScore);
			ACPrefsManager.IncrementBonusBucks(Mathf.FloorToInt(curScore / 1000f));

			bool unlockedTrack = false;
			int nextLevel = currentlyLoadedLevel+1;
			if (rankScript.GetPlayerPosition() == 1 && !ACPrefsManager.GetItemPurchased("l"+nextLevel)) {
				ACPrefsManager.SetItemPurchased("l"+nextLevel, true);
				unlockedTrack = true;
			}
			
			gameOverlayObject.SetPauseMode(true);
			gameOverlayObject.pauseButtons.ShowWin(curScore, lastLevelScore, ACPrefsManager.GetScore(), newTrackBestScore, unlockedTrack);

			// When ads are on, the buttons stay hidden for 5 real seconds before Update shows them
			// again.
			if (!ACPrefsManager.GetRemoveAds()) {
				gameOverlayObject.pauseButtons.HideButtonsOnAd();
				needShowPauseButtons=true;
				showPauseButtonsTime=Time.realtimeSinceStartup+5.0f;
			}
		}
	}
	
	public void playAudioClipNonLoop(AudioClip clip)
	{
		if (clip != null)
		{
			m_AudioSourceNonLoop.clip = clip;
			m_AudioSourceNonLoop.Play();
		}
	}
	public void ShowPauseButtons() {
		gameOverlayObject.pauseButtons.ShowButtonsOnAd();
	}
	
	
	public void GameOver()
	{
		// Called from OnGUI after Update, so time stays frozen on this screen even though Update
		// sets it back to 1.
		Time.timeScale = 0;
		if (gameOverlayObject.pauseButtons.leftButton.IsClicked()) {
			Time.timeScale=1.0f;
			loadLevel=0;
			Globals.hideAds();
		}

		if (gameOverlayObject.pauseButtons.rightButton.IsClicked()) {
			Time.timeScale=1.0f;
			loadLevel=1;
			buttonTriggered=3;
			Globals.hideAds();
		}
	}
	
	public void raceOver()
	{
		Time.timeScale = 0;
		if (gameOverlayObject.pauseButtons.leftButton.IsClicked()) {
			Time.timeScale=1.0f;
			loadLevel=1;
			buttonTriggered=1;
			Globals.hideAds();
		}
		if (gameOverlayObject.pauseButtons.middleButton.IsClicked()) {
			Time.timeScale=1.0f;
			loadLevel=0;
			Globals.hideAds();
		}

		if (gameOverlayObject.pauseButtons.rightButton.IsClicked()) {
			Time.timeScale=1.0f;
			// Stores the next level number for the right button, which then triggers the load
			// through the right button.
			PlayerPrefs.SetInt("selectedLevel", currentlyLoadedLevel+1);
			loadLevel=1;
			buttonTriggered=3;
			Globals.hideAds();
		}
	}
	
	public bool IsGameOver()
	{
		// triggeredWinDelay counts as game over, so the 1.5-second delay before the race-over
		// screen is covered too.
		return triggeredWinDelay || displayRaceOver || m_bDisplayGameOver;
	}

	public void OnPlayerDeath()
	{
		// Calling again restarts the countdown. A deathTime of 0 never reaches OnGameOver, because
		// Update only ticks nonzero values.
		curDeathTime=deathTime;
	}

	public bool IsActive()
	{
		return display;
	}

}
