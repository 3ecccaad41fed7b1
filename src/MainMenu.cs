/*
 * Records the screen's top-right corner in world units, then after four seconds may show a
 * one-time update alert and loads IntroScene.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public GameObject soundContainer;
    public GameObject CompanyLogo;
    public GameObject GameLogo;
	// Use this for initialization
	void Start ()
	{
		GameManager._obj.SCREEN_SIZE = GetComponent<Camera>().ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
		Invoke("MoveGameLog", 4.0f);
	}

    void MoveGameLog()
    {
		// The flag limits the alert to one showing per run; the scene loads either way.
		if (!GameManager._obj.b_updateShown)
		{
			if (ThirdParties.i.b_isNewVersionAvailable)
			{
				GameManager._obj.b_updateShown = true;
				EtceteraAndroid.showAlert("Update Available", "Do you want to Update this Game?", "Update", "Not Now");
			}
		}

		Application.LoadLevel("IntroScene");
    }
}
