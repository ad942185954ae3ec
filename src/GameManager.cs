/*
 * Runs one level's flow. On start it restores the time scale, records the highest level index
 * reached in PlayerPrefs, finds the UI controller and begins an intro coroutine. The intro hides
 * the objective panel after a delay and, on some levels, switches on a countdown. Update ticks
 * that countdown while allowTimer is set and starts the failure coroutine when it runs out.
 * LevelComplete and LevelFailed clear allowTimer, wait, hand off to the UI controller, mute the
 * main camera's listener and hide the helicopter controls.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{

    public GameObject UIController;
    public Vector3 SpawnPosition;
    public float SpawnAngle;
    public GameObject[] Vehicles;
    public bool isParked;
    public float Level_clockTime;
    public bool allowTimer;
    public GameObject Camera2;
    public GameObject heli_controls;
    void Start()
    {
        // Time.timeScale is static and persists across scene loads, so a paused earlier scene
        // would otherwise freeze this one.
        Time.timeScale = 1;

        if (Application.loadedLevel == 11)
        {
            // Level 11 resumes a countdown saved under TempTimer and starts ticking at once,
            // skipping the intro delay.
            Level_clockTime = PlayerPrefs.GetFloat("TempTimer");
            allowTimer = true;
        }

        if (Application.loadedLevel == 10)
        {
            Camera2.SetActive(false);
        }

        if (Application.loadedLevel > PlayerPrefs.GetInt("LevelsUnlocked"))
        {
            PlayerPrefs.SetInt("LevelsUnlocked", Application.loadedLevel);
            Debug.Log(PlayerPrefs.GetInt("LevelsUnlocked"));
        }

        UIController = GameObject.Find("UIController");

        StartCoroutine("GameInitializing");
    }

    public IEnumerator GameInitializing()
    {
        if (Application.loadedLevel == 11)
        {
            isParked = false;
        }
        else
        {
            yield return new WaitForSeconds(3);
            isParked = false;
            TweenScale.Begin(UIController.GetComponent<UIController>().UI_LevelObjective, 1, Vector3.zero).method = UITweener.Method.BounceOut;

            yield return new WaitForSeconds(1);
            UIController.GetComponent<UIController>().UI_LevelObjective.SetActive(false);

            if (Application.loadedLevel == 6)
            {
                allowTimer = true;
            }
        }
    }

    public IEnumerator LevelComplete()
    {
        allowTimer = false;
        yield return new WaitForSeconds(3);
        isParked = true;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioListener>().enabled = false;
        UIController.GetComponent<UIController>().LevelComplete();
        heli_controls.SetActive(false);
    }

    public IEnumerator LevelFailed()
    {
        Debug.Log("LEvelFailed");
        allowTimer = false;
        yield return new WaitForSeconds(2);
        UIController.GetComponent<UIController>().LevelFailed();
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioListener>().enabled = false;
        heli_controls.SetActive(false);
    }

    public void LevelTimer()
    {
        if (Level_clockTime > 0)
        {
            Level_clockTime -= Time.deltaTime;
        }

        // The cast applies before % and /, so 125.7 seconds becomes 125, giving min 2 and sec 5,
        // shown as "02:05".
        int sec = (int)Level_clockTime % 60;
        int min = (int)Level_clockTime / 60;
        if (GameObject.Find("TimerText") != null)
        {
            GameObject.Find("TimerText").GetComponent<Text>().text = min.ToString("00") + ":" + sec.ToString("00");
        }
    }

    void Update()
    {
        if (allowTimer)
        {
            LevelTimer();

            // Clearing allowTimer here keeps LevelFailed from being started again on later frames;
            // the threshold of 1 fails the level when the display reads 00:00.
            if (Level_clockTime < 1)
            {
                StartCoroutine("LevelFailed");
                allowTimer = false;
            }
        }
    }
}
