// Stand-ins for the analytics SDKs (FlurryAgent, GoogleAnalyticsV4): nothing is sent; each call
// prints what it would log.
using UnityEngine;

public class FlurryAgent
{
	public static readonly FlurryAgent Instance = new FlurryAgent();
	public void onStartSession(string apiKey) => Debug.Log("Flurry: session started with " + apiKey);
	public void logEvent(string eventName) => Debug.Log("Flurry: event '" + eventName + "'");
	public void onEndSession() => Debug.Log("Flurry: session ended");
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public void LogEvent(string category, string action, string label, long value) =>
		Debug.Log("GA: event " + category + " / " + action + " / " + label + " = " + value);

	public void LogScreen(string title) => Debug.Log("GA: screen '" + title + "'");

	public void LogItem(string transactionId, string name, string sku, string category, double price, long quantity) =>
		Debug.Log("GA: item " + name + " (" + sku + ", " + category + ") " + price + " x " + quantity + " in " + transactionId);

	public void LogSocial(string network, string action, string target) =>
		Debug.Log("GA: social " + network + " / " + action + " / " + target);
}
