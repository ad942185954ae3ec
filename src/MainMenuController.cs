/*
 * Runs the main menu: Start enables level buttons from the saved unlock count, and the handlers
 * play a click sound, swap the main and level-selection panels or open web pages;
 * LoadParticularLevel starts a coroutine that shows the splash and loads the chosen scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour {

    public GameObject MainPanel;
    public GameObject LevelSelectionPanel;
    public GameObject[] LevelsButton;
    public GameObject LoadingSplash;
    public GameObject[] LockSprites;
    int MaxLevelsUnlocked;

    void OnEnable() 
	{
	}
    public void PrivacyPolicy()
    {
        Application.OpenURL("http://studio.example/privacy.html");
    }
	// Use this for initialization
	void Start () {
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioListener>().enabled = true;
        // A missing key reads as 0, so no button unlocks; a value of 3 enables buttons 0 to 2, and
        // one above LevelsButton.Length enables them all.
        MaxLevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked");
        for (int i = 0; i < MaxLevelsUnlocked && i < LevelsButton.Length; i++)
        {
            LevelsButton[i].GetComponent<Button>().interactable=true;
        }
        GssAdSdk.MelrovikAds.logScreen("MainMenu");
	}
    public void BackToMainPanel () 
	{
		this.gameObject.GetComponent<AudioSource>().Play();

		LevelSelectionPanel.SetActive(false);
		MainPanel.SetActive(true);
	}
	// Update is called once per frame
	void Update () {
	
	}
	public void Play ()
	{
		this.gameObject.GetComponent<AudioSource>().Play();
		MainPanel.SetActive(false);
		LevelSelectionPanel.SetActive(true);
		// Asks for an interstitial ad, passing LevelSelection as the screen name, each time the
		// selection panel opens.
		AlternateAdCall.CallInterstitialAd ("LevelSelection");

    }
    public void More()
    {
        this.gameObject.GetComponent<AudioSource>().Play();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }
    public void Rate()
    {
        this.gameObject.GetComponent<AudioSource>().Play();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
    }
    public void LoadParticularLevel(int levelNo)
    {
        this.gameObject.GetComponent<AudioSource>().Play();
        // Resets the time scale to 1 so a paused game cannot stall the scaled-time wait in
        // LoadingLevel.
        Time.timeScale = 1;
            MainPanel.SetActive(false);
            // Started by name, so renaming LoadingLevel breaks this call; levelNo is passed on as
            // the scene build index.
            StartCoroutine("LoadingLevel", levelNo);
    }

    IEnumerator LoadingLevel(int lvlNo)
    {
        // For one second of scaled time, the selection panel stays visible and the splash is still
        // hidden.
        yield return new WaitForSeconds(1);
        LoadingSplash.SetActive(true);
        LevelSelectionPanel.SetActive(false);
        Application.LoadLevel(lvlNo);
    }
}
