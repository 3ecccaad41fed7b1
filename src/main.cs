/*
 * Starts an analytics session when the object starts, logs a test event every 300th frame, and
 * ends the session when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class main : MonoBehaviour
{
	string FLURRY_API = "YOUR_FLURRY_API_KEY";

	// Use this for initialization
	void Start ()
	{
		FlurryAgent.Instance.onStartSession (FLURRY_API);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Time.frameCount % 300 == 0) {
			FlurryAgent.Instance.logEvent ("test update");
		}
	}


	void OnDestroy ()
	{
		FlurryAgent.Instance.onEndSession ();
	}
}
