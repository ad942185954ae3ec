/*
 * Handles the in-game buttons and screen flow: pause, resume, restart, menu, the level complete
 * and failed panels, camera switching, and gear and pedal input. Time.timeScale holds the pause
 * state; PauseGame acts only when it is 1, and the exit paths set it back to 1. Gear buttons set
 * isAccelerate, and holding the gas pedal copies it into gearNo, so the gear must be chosen before
 * gas is pressed. The ended flag limits the end-of-level video ad to one request per scene load.
 */
using UnityEngine;
using System.Collections;

public class UIController : MonoBehaviour {


	public float isAccelerate;
	public bool isBraking;

	public GameObject UI_LevelObjective;
	public GameObject UI_MilkSlider;
	public GameObject UI_GearHandle;
	public GameObject UI_PauseButton;

	public GameObject UI_InGame;
	public GameObject UI_PausePanel;
	public GameObject UI_LevelCompletePanel;
	public GameObject UI_LevelFailedPanel;

	public GameObject UI_Camera;
	public GameObject UI_Dashboard;
	public GameObject MainCam;
	public GameObject soundSlider;
	public GameObject topcamera;
	public GameObject firstperson;
	public bool ended;
	int soundtemp;
	 public int camMode;
	 public int camnew;
	 public static float soundValue;
	public float gearNo;

	void Awake()
	{
		ended = false;
	}

	// Use this for initialization
	void Start () 
	{
		GssAdSdk.MelrovikAds.logScreen(Application.loadedLevelName);
		// Timer has to be active in the scene for GameObject.Find to locate it, and it is then
		// hidden outside levels 4 to 6.
		if(Application.loadedLevel == 4 || Application.loadedLevel == 5 || Application.loadedLevel == 6)
		{
		GameObject.Find("Timer").SetActive(true);
		}
		else
		{
			GameObject.Find("Timer").SetActive(false);
		}
		camnew = 4;
		topcamera.SetActive(false);
		firstperson.SetActive(false);
		UI_Dashboard = GameObject.Find ("Dashboard");
		UI_Dashboard.SetActive (false);
		UI_Camera = GameObject.Find ("Camera2");
		isAccelerate = 0;
		isBraking = false;
		// Result panels start at half scale so that the bounce tween in LevelComplete or
		// LevelFailed can grow them to full size.
		UI_LevelFailedPanel.GetComponent<RectTransform>().localScale = new Vector3(0.5f, 0.5f, 0.5f);
		UI_LevelCompletePanel.GetComponent<RectTransform >().localScale = new Vector3(0.5f, 0.5f, 0.5f);
		camMode = 0;
	}
		
		/// <summary>
		/// After three seconds, the main camera's audio listener is turned off or on to match a
		/// slider value of exactly 0 or 1. Any other value leaves it unchanged.
		/// </summary>
		IEnumerator DelaySound()
		{
			yield return new WaitForSeconds(3);
			if(soundSlider.GetComponent<UnityEngine.UI.Slider>().value==0)
			{
				MainCam.GetComponent<AudioListener>().enabled = false;
			}
			if(soundSlider.GetComponent<UnityEngine.UI.Slider>().value==1)
			{
				MainCam.GetComponent<AudioListener>().enabled = true;
			}
		}

	
	// Update is called once per frame
	void Update () 
	{
	}

	public void CamChange()
	{
		if(camMode == 0)
		{
			camMode=1;

		}
		else if(camMode==1)
		{
			camMode=0;
		}
	}

	public void newcamchange()
	{
		// Cycles camnew through 4 (main camera), 5 (first-person view with dashboard) and 6 (top
		// camera), and each step turns on only the matching view.
		if(camnew == 4)
		{
			camnew = 5;
			firstperson.SetActive(true);
			UI_Dashboard.SetActive(true);
			MainCam.SetActive(false);
			topcamera.SetActive(false);
		}
		else if(camnew == 5)
		{
			camnew = 6;
			topcamera.SetActive(true);
			firstperson.SetActive(false);
			UI_Dashboard.SetActive(false);
			MainCam.SetActive(false);
		}
		else if(camnew==6)
		{
			camnew=4;
			MainCam.SetActive(true);
			topcamera.SetActive(false);
			firstperson.SetActive(false);
			UI_Dashboard.SetActive(false);
		}

	}

	public void PauseGame()
	{
		GameObject.Find("HeliSounds").GetComponent<AudioSource>().enabled = false;
		GameObject.Find("HeliSound").GetComponent<AudioSource>().enabled = false;

		// If time is already stopped, a second press only mutes the two helicopter sounds above.
		if(Time.timeScale==1)
		{
			Time.timeScale = 0;
			// Saves the Sound preference so that ResumeGame can write it back.
			soundtemp = PlayerPrefs.GetInt("Sound");
			UI_InGame.SetActive(false);
			UI_PausePanel.SetActive(true);
			UI_PauseButton.SetActive(false);
			GameObject.Find("GameManager").GetComponent<GameManager>().heli_controls.SetActive(false);
			AlternateAdCall.CallInterstitialAd("Pause");
		}
	}

	public void BackToMM()
	{
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().Play();
		Application.LoadLevel(0);
		// Resets the time scale so the loaded scene does not start frozen by a pause.
		Time.timeScale = 1;
	}

	public void RestartRetry()
	{
		GssAdSdk.MelrovikAds.destroyBanners();
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().Play();
		Application.LoadLevel (Application.loadedLevel);
		Time.timeScale = 1;
	}

	public void ResumeGame()
	{
		GameObject.Find("HeliSounds").GetComponent<AudioSource>().enabled = true;
		GameObject.Find("HeliSound").GetComponent<AudioSource>().enabled = true;
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().Play();
		Time.timeScale = 1;
		GameObject.Find("GameManager").GetComponent<GameManager>().heli_controls.SetActive(true);
		PlayerPrefs.SetInt("Sound", soundtemp);
		UI_InGame.SetActive(true);
		UI_PausePanel.SetActive(false);
		UI_PauseButton.SetActive(true);
	}

	public void LevelComplete()
	{
		GameObject.Find("HeliSounds").GetComponent<AudioSource>().enabled = false;
		GameObject.Find("HeliSound").GetComponent<AudioSource>().enabled = false;
		GameObject.Find("GameManager").GetComponent<GameManager>().allowTimer = false;
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioListener>().enabled = false;
		UI_InGame.SetActive (false);
		UI_PauseButton.SetActive(false);
		UI_LevelCompletePanel.SetActive(true);
		TweenScale.Begin(UI_LevelCompletePanel, 1f, Vector3.one).method = UITweener.Method.BounceIn;
		// Unlocks the next level index: finishing level 3 stores 4, unless a higher value is
		// already saved.
		if(Application.loadedLevel + 1 > PlayerPrefs.GetInt("LevelsUnlocked"))
		{
			PlayerPrefs.SetInt("LevelsUnlocked", Application.loadedLevel + 1);
		}
		Time.timeScale = 0;
		// ended limits the video ad to one showing, even if both a completion and a failure fire
		// in the same scene.
		if(!ended)
		{
			GameObject.Find("UnityAds").SendMessage("ShowUnityVideo");
			ended = true;
		}
	}


	public void LevelFailed()
	{
		GameObject.Find("HeliSounds").GetComponent<AudioSource>().enabled = false;
		GameObject.Find("HeliSound").GetComponent<AudioSource>().enabled = false;
		GssAdSdk.MelrovikAds.getInterestitial("GamePlay");
		GameObject.Find("GameManager").GetComponent<GameManager>().allowTimer = false;
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().Play();
		UI_InGame.SetActive (false);
		UI_PauseButton.SetActive(false);
		UI_LevelFailedPanel.SetActive(true);
		TweenScale.Begin(UI_LevelFailedPanel, 1f, Vector3.one).method = UITweener.Method.BounceIn;
		Time.timeScale = 0;
	    if(!ended)
		{
		GameObject.Find("UnityAds").SendMessage("ShowUnityVideo");
			ended = true;
		}
	}


	public void LoadNextLevel()
	{
		// Level 6 is treated as the last level, so finishing it returns to scene 0 instead of
		// loading scene 7.
		if(Application.loadedLevel == 6)
		{
			Application.LoadLevel(0);
		}
		else
		{
			Application.LoadLevel(Application.loadedLevel + 1);
		}
	}


	public void HitGasDown()
	{
		// While the pedal is held, gearNo takes the gear value: 1 in drive, -1 in reverse and 0 in
		// neutral. Releasing the pedal sets it back to 0.
		gearNo =isAccelerate;
	}

	public void HitGasUp()
	{
		gearNo =0;
	}


	public void Gear_Drive()
	{
		isAccelerate = 1;
		// Moves the gear handle graphic to the drive slot. Neutral and reverse use the same x with
		// lower y values.
		UI_GearHandle.GetComponent<RectTransform>().localPosition = new Vector3(26, 75, 0);
	}

	public void Gear_N()
	{
		isAccelerate = 0;
		UI_GearHandle.GetComponent<RectTransform>().localPosition = new Vector3(26, -2, 0);
	}

	public void Gear_Reverse()
	{
		isAccelerate = -1;
		UI_GearHandle.GetComponent<RectTransform>().localPosition = new Vector3(26, -87, 0);
	}

	public void isBrake(bool brake)
	{
		isBraking = brake;
	}

}
