/*
 * Watches the health, stamina and experience bars and, when any reaches zero, plays the death
 * animation on the robot or the car depending on AnimatorPlayerScript.RobotActive, then shows the
 * game over panel three seconds later. The three bars refill slowly while the stars bar drains.
 * ResetScene returns the level to its starting state by swapping back to the car, refilling bars,
 * removing enemies and police, and clearing static flags held by other scripts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class HealthStaminaHandler : MonoBehaviour {

	public Image HealthBar, StaminaBar, ExpBar, Stars;
	public GameObject GameOverPanel, ThirdPersonCamera;
	public AudioClip GameOverSound;
	string VariableName;
	/// <summary>
	/// One-shot guards so each bar triggers death only once, until Start or ResetScene clears them.
	/// </summary>
	bool healthCalled, StaminaCalled, ExpCalled;
	public GameObject Player, PlayerCar;
	public GameObject PausePanel;
	public AudioClip GamePlay;
	public GameObject MainCamera;
	public GameObject CarCanvas, RobotCanvas;
	public void ResetScene()
	{
		CarCanvas.SetActive (true);
		RobotCanvas.SetActive (false);
		// The sources found here are muted while the scene is cleared and unmuted again at the end
		// of this method.
		AudioSource[] allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		foreach(AudioSource audioS in allAudioSources)
		{
			audioS.mute = true;
		}
		PlayerCar.SetActive (true);
		Player.SetActive (false);
		healthCalled = false;
		StaminaCalled = false;
		ExpCalled = false;
		HealthBar.fillAmount = 1;
		StaminaBar.fillAmount = 1;
		ExpBar.fillAmount = 1;
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("Enemy")) {
			Destroy (g.gameObject);
		}
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("PoliceCar")) {
			Destroy (g.gameObject);
		}
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("PoliceMan")) {
			Destroy (g.gameObject);
		}
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("Pedestrians")) {
			g.SetActive(false);
		}
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("EnemyRobots")) {
			Destroy (g.gameObject);
		}
		FireManagerScript.AnimationEnd = false;
		FireManagerScript.ShouldKick = false;
		GettingSpawnPoints.DestructionStarted = false;
		JumpHandler.JumpHappened = false;
		MenuHandlersScript.Next = false;
		MenuHandlersScript.Next = false;
		MissionHandler.MissionDefiner = "";
		PunchHandler.PunchOccured = false;
		for(int i = 0; i <allAudioSources.Length; ++i)
		{
			allAudioSources[i].mute = false;
		}

		MainCamera.GetComponent<AudioSource>().clip = GamePlay;
		MainCamera.GetComponent<AudioSource>().Play();
		PausePanel.SetActive (false);
		GameOverPanel.SetActive (false);
	}
	void Start()
	{
		// Loading a scene does not reset timeScale, so this undoes the 0 set by gameovertrue.
		Time.timeScale = 1;
		healthCalled = false;
		StaminaCalled = false;
		ExpCalled = false;
	}
	void Update()
	{


		if (HealthBar.fillAmount <= 0 && healthCalled == false) {
			if (AnimatorPlayerScript.RobotActive) {
				healthCalled = true;
				Player.GetComponent<Animator> ().SetBool ("Dead", true);
				Invoke ("gameovertrue", 3);
			} else if (AnimatorPlayerScript.RobotActive == false) {
				healthCalled = true;
				PlayerCar.GetComponent<Animator> ().SetTrigger ("DeathTrigger");
				Invoke ("gameovertrue", 3);
			}

		}
		if (StaminaBar.fillAmount <= 0 && StaminaCalled == false) {
			StaminaCalled = true;
			if (AnimatorPlayerScript.RobotActive) {
				Player.GetComponent<Animator> ().SetBool ("Dead", true);
				Invoke ("gameovertrue", 3);
			} else if (AnimatorPlayerScript.RobotActive == false) {
				PlayerCar.GetComponent<Animator> ().SetTrigger ("DeathTrigger");
				Invoke ("gameovertrue", 3);
			}		

		}
		if (ExpBar.fillAmount <= 0 && ExpCalled == false) {
			ExpCalled = true;
			if (AnimatorPlayerScript.RobotActive) {
				Player.GetComponent<Animator> ().SetBool ("Dead", true);
				Invoke ("gameovertrue", 3);
			} else if (AnimatorPlayerScript.RobotActive == false) {
				PlayerCar.GetComponent<Animator> ().SetTrigger ("DeathTrigger");
				Invoke ("gameovertrue", 3);
			}
		}

		// fillAmount is clamped to 0..1, so at 0.01 per second an empty bar refills in 100 seconds
		// and a full stars bar empties in 100 seconds.
		HealthBar.fillAmount += 0.01f * Time.deltaTime;
		StaminaBar.fillAmount += 0.01f * Time.deltaTime;
		ExpBar.fillAmount += 0.01f * Time.deltaTime;
		Stars.fillAmount -= 0.01f * Time.deltaTime;
	}


	void gameovertrue()
	{
		// Stopping scaled time freezes gameplay behind the panel until a menu button sets
		// timeScale back to 1.
		Time.timeScale = 0;
		StaticClass.paused = true;
		GameOverPanel.SetActive (true);
		WatchDog._isLevelOver = true;
	}

}
