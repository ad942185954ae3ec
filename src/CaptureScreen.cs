using UnityEngine;

public class CaptureScreen : MonoBehaviour 
{

    int num;

    // Use this for initialization
    void Start()
    {
        num = PlayerPrefs.GetInt("Screenshot", 1);
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.K))
        {
            // A size factor of 4 saves at four times screen resolution; the stored counter keeps
            // names unique across sessions.
            Application.CaptureScreenshot("Screenshot" + (num++) + ".png", 4);
            PlayerPrefs.SetInt("Screenshot", num);
        }

    }
}
