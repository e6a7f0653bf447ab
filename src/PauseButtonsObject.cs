/*
 * Sets up the shared pause panel for three states (pause, game over and win) by toggling five
 * buttons and rewriting their labels and the score texts. The same left, middle and right buttons
 * carry different labels in each state. HideButtonsOnAd hides every button during an ad, and
 * ShowButtonsOnAd then restores a smaller set depending on whether the last result was a win.
 */
using UnityEngine;

public class PauseButtonsObject : MonoBehaviour {
	public ACInputButton leftButton;
	public ACInputButton middleButton;
	public ACInputButton rightButton;
	public ACInputButton musicButton;
	public ACInputButton helpButton;
	public UILabel headerLabel;
	public UILabel scoreLabel;
	public UILabel highScoreLabel;
	public UILabel careerScoreLabel;
	public UILabel notificationLabel;

	private bool isWin;

	public void ShowPause() {
		leftButton.gameObject.SetActive(true);
		middleButton.gameObject.SetActive(true);
		rightButton.gameObject.SetActive(true);
		// The music button appears only when running on the iPhone player.
		musicButton.gameObject.SetActive(Application.platform == RuntimePlatform.IPhonePlayer);
		helpButton.gameObject.SetActive(true);

		leftButton.GetComponentInChildren<UILabel>().text = "MAIN MENU";
		middleButton.GetComponentInChildren<UILabel>().text = "RESTART";
		rightButton.GetComponentInChildren<UILabel>().text = "RESUME";

		headerLabel.text = "PAUSE";

		scoreLabel.text = string.Empty;
		highScoreLabel.text = string.Empty;
		careerScoreLabel.text = string.Empty;
		notificationLabel.text = string.Empty;
	}

	public void ShowGameOver(int score, int highScore, int careerScore) {
		leftButton.gameObject.SetActive(true);
		// On game over, the middle button is hidden, the left button is MAIN MENU and the right
		// button is RESTART.
		middleButton.gameObject.SetActive(false);
		rightButton.gameObject.SetActive(true);
		musicButton.gameObject.SetActive(false);
		helpButton.gameObject.SetActive(false);

		leftButton.GetComponentInChildren<UILabel>().text = "MAIN MENU";
		rightButton.GetComponentInChildren<UILabel>().text = "RESTART";

		headerLabel.text = "GAME OVER";

		scoreLabel.text = "SCORE: " + score;
		highScoreLabel.text = "HIGH SCORE: " + highScore;
		careerScoreLabel.text = "CAREER SCORE: " + careerScore;

		notificationLabel.text = string.Empty;

		isWin = false;
	}

	public void ShowWin(int score, int highScore, int careerScore, bool beatHighScore, bool unlockedLevel) {
		int currLevel = 1;
		
		if ((Application.loadedLevelName != null) && (Application.loadedLevelName != string.Empty)) {
			// Takes the number after the first space in the scene name, so "Level 3" gives 3. A
			// name without a numeric second word makes Split or Parse throw.
			currLevel = int.Parse(Application.loadedLevelName.Split(' ')[1]);
		} else {
			currLevel = PlayerPrefs.GetInt("selectedLevel", 1);
		}
		
		leftButton.gameObject.SetActive(true);
		middleButton.gameObject.SetActive(true);
		// NEXT LEVEL is hidden on the last level, when currLevel reaches Globals.totalLevels.
		rightButton.gameObject.SetActive(currLevel < Globals.totalLevels);
		musicButton.gameObject.SetActive(false);
		helpButton.gameObject.SetActive(false);

		leftButton.GetComponentInChildren<UILabel>().text = "RESTART";
		middleButton.GetComponentInChildren<UILabel>().text = "MAIN MENU";
		rightButton.GetComponentInChildren<UILabel>().text = "NEXT LEVEL";

		headerLabel.text = "RACE COMPLETE";
		
		scoreLabel.text = "SCORE: " + score;
		highScoreLabel.text = "HIGH SCORE: " + highScore;
		careerScoreLabel.text = "CAREER SCORE: " + careerScore;

		notificationLabel.text = string.Empty;

		// Both notices can appear together, separated by the newline.
		if (beatHighScore) {
			notificationLabel.text += "You got a new high score!\n";
		}

		if (unlockedLevel) {
			notificationLabel.text += "You unlocked a new level!";
		}

		isWin = true;
	}

	public void HideButtonsOnAd() {
		leftButton.gameObject.SetActive(false);
		middleButton.gameObject.SetActive(false);
		rightButton.gameObject.SetActive(false);
		musicButton.gameObject.SetActive(false);
		helpButton.gameObject.SetActive(false);
	}

	/// <summary>
	/// After an ad, a win keeps only MAIN MENU, and any other result brings back MAIN MENU and
	/// RESTART. isWin keeps the value set by the last ShowGameOver or ShowWin.
	/// </summary>
	public void ShowButtonsOnAd() {
		if (isWin) {
			leftButton.gameObject.SetActive(false);
			middleButton.gameObject.SetActive(true);
			rightButton.gameObject.SetActive(false);
			musicButton.gameObject.SetActive(false);
			helpButton.gameObject.SetActive(false);
		} else {
			leftButton.gameObject.SetActive(true);
			middleButton.gameObject.SetActive(false);
			rightButton.gameObject.SetActive(true);
			musicButton.gameObject.SetActive(false);
			helpButton.gameObject.SetActive(false);
		}
	}
}
