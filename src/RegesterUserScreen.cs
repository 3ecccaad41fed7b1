/*
 * Runs the player-name panel, which it shows by moving it to the origin and hides by moving it far
 * off-screen. At start it chooses between showing the entry panel, registering a stored name, or
 * greeting a registered player. Entered names are checked against paired word lists, and a match
 * is replaced by the word at the same index. The result is stored in PlayerPrefs and on
 * GameManager. A successful registration reply stores the key and dId that score submission later
 * uses for its hash and request, and then one signed request is posted per level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using SimpleJSON;
using System;
using System.Text;
using System.Security.Cryptography;           
using System.Security.Cryptography.X509Certificates; 
using System.Globalization;

public class RegesterUserScreen : MonoBehaviour
{
	public static RegesterUserScreen _obj;
	private string filterStr = "Reg User";
	private string m_uID;
	public string m_userName;

	public string link_register_user;
	public string link_update_score;

	public GameObject EditButn, WelcomeText;

	/// <summary>
	/// Paired by index with addNaughtyWords, so a match on BadWords[i] is replaced by
	/// addNaughtyWords[i]; matching stops at the first hit, so longer forms sit before the shorter
	/// words they contain and are replaced whole.
	/// </summary>
	private static List<string> BadWords = new List<string> { 
		"shit",
		"fuck",
		"asshole",
		"bitches",
		"bitch",
		"cunt",
		"cock",
		"nigger",
		"bastard",
		"faggot",
		"suck", 
		"dick", 
		"crap", 
		"blows", 
		"fag", 
		"ass",
		"gay",
		"chut",
		"choot",
		"lund",
		"land"
	};

	private static List<string> addNaughtyWords = new List<string> { 
		"shoot",
		"fool",					
		"animal",
		"dogs",
		"dog",
		"corn",
		"rooster",
		"newbie",
		"plaster",
		"piglet",
		"rock",
		"deck", 
		"rap", 
		"shows", 
		"pig", 
		"donkey",
		"happy",
		"bhut",
		"bhoot",
		"leaf",
		"leaf"
	};

	/// <summary>
	/// Does nothing while a name edit is in progress. On IntroScene an unregistered player whose
	/// stored name is longer than two characters is registered at once, otherwise the panel moves
	/// on-screen for entry, while a registered player is greeted and the panel hidden.
	/// </summary>
	void Start ()
	{
		_obj = this;
		
		Debug.Log ("Is player registered  :  " + PlayerPrefs.GetInt ("P_REGISTEREDUSER"));

		if (!GameManager._obj.b_editName) {
			if (Application.loadedLevelName == "IntroScene") {
				// The server word lists are fetched at most once per run, tracked on GameManager,
				// and only when online.
				if (!GameManager._obj.m_isBadWordsFetched) {
					if (ThirdParties.i.IsInternetAvailable ()) {
						StartCoroutine (GetBadwordsList ());
					}
				}

				if (PlayerPrefs.GetInt ("P_REGISTEREDUSER") == 0) {

					if (PlayerPrefs.GetString ("m_pname").Length > 2) {
						GameManager._obj.m_userName = PlayerPrefs.GetString ("m_pname");
						m_RegisterGamer ();
					} else {
						transform.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
					}

				} else {
					ShowUserName ();
					transform.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (10000, 10000);
				}

			}

			// Runs in every scene, IntroScene included: an unregistered player with a stored name
			// is greeted and, when online, registered, unless IntroScene's check above did it.
			if (PlayerPrefs.GetInt ("P_REGISTEREDUSER") == 0) {
				if (PlayerPrefs.GetString ("m_pname").Length > 2) {
					GameManager._obj.m_userName = PlayerPrefs.GetString ("m_pname");
					ShowUserName ();
					if (ThirdParties.i.IsInternetAvailable () && Application.loadedLevelName != "IntroScene") {
						m_RegisterGamer ();
					}
					transform.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (10000, 10000);
				}
			}
		}

	}
	
	/// <summary>
	/// Appends server-supplied word pairs to the built-in lists; on a request error the built-in
	/// lists stay as they are. Entry i of Naughtywords is added alongside entry i of Badwords, and
	/// a pair whose bad word is already present is skipped.
	/// </summary>
	IEnumerator GetBadwordsList ()
	{
		WWW _www = new WWW ("http://www.wordlists.example/0mobile/badwords/bn.json");
		yield return _www;
		if (_www.error != null) {
			Debug.Log ("Errror  bad words data   :  " + _www.error.ToString ());
		} else {
			if (_www != null) {
				var jd = JSON.Parse (_www.text);
				Debug.Log ("Success  bad words data   :  " + _www.text);
				
				// The fetched flag is set only when the reply has at least one bad word, so an
				// empty list lets a later IntroScene load try again.
				if (jd ["Badwords"].Count > 0) {
					GameManager._obj.m_isBadWordsFetched = true;
					for (int i = 0; i < jd ["Badwords"].Count; i++) {
						if (BadWords.IndexOf ((string)jd ["Badwords"] [i]) == -1) {
							BadWords.Add ((string)jd ["Badwords"] [i]);
							addNaughtyWords.Add ((string)jd ["Naughtywords"] [i]);
						}
					}
				}
			} 
		}
	}

	/// <summary>
	/// Greets the player only on IntroScene; names longer than maxNameLength are cut, e.g. with a
	/// limit of 10 a 12-character name keeps its first 10 characters plus two dots.
	/// </summary>
	void ShowUserName ()
	{
		if (Application.loadedLevelName == "IntroScene") {
			string IdNameStr = FirstCharToUpper (PlayerPrefs.GetString ("m_pname"));
			if (IdNameStr.Length > GameManager._obj.maxNameLength) {
				IdNameStr = IdNameStr.Remove (GameManager._obj.maxNameLength, IdNameStr.Length - GameManager._obj.maxNameLength);
				IdNameStr += "..";
			}
			WelcomeText.GetComponent<Text> ().text = "Welcome, " + IdNameStr;
			EditButn.SetActive (true);
			WelcomeText.SetActive (true);
		}
	}

	/// <summary>
	/// Clears the edit flags and hides the panel; RegisterUser reads b_isEditUserName to choose
	/// between the stored dId and the device id.
	/// </summary>
	public void HideEnterNameBg ()
	{
		ButtonHandler._obj.b_isEditUserName = false;

		GameManager._obj.m_isEnterNameOn = false;
		transform.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (10000, 10000);
	}

	/// <summary>
	/// Sets the edit flags so the next registration sends the stored dId and resets the
	/// leaderboard, and shows the panel.
	/// </summary>
	public void EditName ()
	{
		ButtonHandler._obj.b_isEditUserName = true;
		GameManager._obj.m_isEnterNameOn = true;
		transform.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
	}

	string FirstCharToUpper (string input)
	{
		// ToTitleCase capitalises the first letter of each word under the current culture, e.g.
		// "john smith" becomes "John Smith".
		return CultureInfo.CurrentCulture.TextInfo.ToTitleCase (input);
	}

	/// <summary>
	/// Screens the entered name, stores it, updates the greeting and registers it.
	/// </summary>
	public void ContinueGame ()
	{
		EditButn.SetActive (true);
		GameManager._obj.b_editName = false;
		WelcomeText.SetActive (true);
		string name1 = GameManager._obj.m_userName;
		
		// Contains and Replace are case-sensitive, so only the exact forms in the list are caught;
		// only the first listed word found is replaced, at every place it occurs.
		for (int i = 0; i < BadWords.Count; i++) {
			if (name1.Contains (BadWords [i])) {
				
				string badWord = BadWords [i];
				Debug.Log ("********************************************" + name1);
				name1 = name1.Replace (badWord, addNaughtyWords [i]);
				
				// Counts leading spaces and tabs, stopping at the first other character; three or
				// more turn the whole name into "???".
				int Count = 0;
				for (int j = 0; j < name1.Length; ++j) {
					if (name1 [j] == ' ' || name1 [j] == '\t') {
						Count++;
						name1.Remove (j);
						Debug.Log ("*************Spacecccc******************" + " :  " + Count);
					} else {
						break;
					}
				}
				if (Count >= 3) {
					name1 = "???";
				}
				
				Debug.Log ("<<<<<<<----------    name string   ------->>>>>>>>>>>>>>>>>>>>" + " :  " + name1);
				break;
			}
		}

		// The same leading-whitespace check also covers names with no listed word, e.g. "   bob"
		// has three leading spaces and becomes "???".
		int Count1 = 0;
		for (int j = 0; j < name1.Length; ++j) {
			if (name1 [j] == ' ' || name1 [j] == '\t') {
				Count1++;
				name1.Remove (j);
				Debug.Log ("*************Spacecccc******************" + " :  " + Count1);
			} else {
				break;
			}
		}
		if (Count1 >= 3) {
			name1 = "???";
		}
		
		GameManager._obj.m_userName = name1;
		m_userName = GameManager._obj.m_userName;
		
		transform.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (10000, 10000);
		// The stored name is what ShowUserName, SubmitScore and the registration check in Start
		// read later.
		PlayerPrefs.SetString ("m_pname", GameManager._obj.m_userName);
		ShowUserName ();
		GameManager._obj.b_editName = false;
		// RegisterUser sends m_userName, set just above, so the server receives the screened name.
		m_RegisterGamer ();

		// This cut only shapes the greeting and happens after storing, so the stored name keeps
		// its full length; here three dots are added, against two in ShowUserName.
		if (name1.Length > GameManager._obj.maxNameLength) {
			name1 = name1.Remove (GameManager._obj.maxNameLength, name1.Length - GameManager._obj.maxNameLength);
			name1 += "...";
		}
		Debug.Log ("===========      " + name1);
		WelcomeText.GetComponent<Text> ().text = "Welcome, " + FirstCharToUpper (name1);
	}

	/// <summary>
	/// Starts three independent requests, for levels 1, 3 and 5, which run at the same time and can
	/// finish in any order.
	/// </summary>
	public void m_SubmitScore ()
	{
		StartCoroutine (SubmitScore (1));
		StartCoroutine (SubmitScore (3));
		StartCoroutine (SubmitScore (5));
	}
	
	/// <summary>
	/// The score's default string form joined with the key is SHA-1 hashed over its ASCII bytes and
	/// returned as 40 lowercase hex digits, e.g. bytes 0xAB 0x01 become "AB-01" from BitConverter,
	/// then "ab01".
	/// </summary>
	string GetHashKey (float score, string key)
	{
		string m_data = score.ToString () + key;
		Debug.Log ("m_data  :  " + score.ToString ());
		
		ASCIIEncoding enc = new ASCIIEncoding ();
		SHA1Managed sha1 = new SHA1Managed ();
		byte[] hash = sha1.ComputeHash (enc.GetBytes (m_data));
		string str = BitConverter.ToString (hash)
				.Replace ("-", string.Empty).ToLowerInvariant ();
		
		Debug.Log ("str  :  " + str.ToString ());
		
		return str;
	}

	/// <summary>
	/// Relies on m_key and m_did saved by a successful RegisterUser. The JSON body is sent as UTF-8
	/// bytes, and supplying a body makes WWW send a POST; errors are only logged, with no retry.
	/// </summary>
	IEnumerator SubmitScore (int level)
	{   
		string m_hash_key = GetHashKey (GameManager._obj.GAME_SCORE_NEW, PlayerPrefs.GetString ("m_key"));
		string m_did = PlayerPrefs.GetString ("m_did");
		string m_name = PlayerPrefs.GetString ("m_pname");
		string m_score = "0";
		string m_balls = "0";
		Debug.Log ("hash  :  " + m_hash_key);
		
		JSONObject jsonString = new JSONObject ();
		jsonString.AddField ("dId", m_did);
		jsonString.AddField ("pName", m_name);
		jsonString.AddField ("score", m_score);
		jsonString.AddField ("ball", m_balls);
		jsonString.AddField ("hash", m_hash_key);
		jsonString.AddField ("level", level);
		
		UTF8Encoding encoding = new UTF8Encoding ();
		Hashtable postHeader = new Hashtable ();
		postHeader.Add ("Content-Type", "text/json");
		Debug.Log (filterStr + "  link_update_score jsonString: " + jsonString);
		var pData = encoding.GetBytes (jsonString.ToString ());
		WWW request = new WWW (link_update_score, pData);
		yield return request;
		if (request.error != null) {
			Debug.Log (filterStr + "  update_score   request error: " + request.error.ToString ());
		} else {
			Debug.Log (filterStr + "******************score update success*******************" + request.text.ToString ());
		}
	}

	public void m_RegisterGamer ()
	{
		StartCoroutine (RegisterUser ());
	}

	/// <summary>
	/// Sends the stored dId while a name is being edited, after resetting the leaderboard, and the
	/// device identifier otherwise.
	/// </summary>
	IEnumerator RegisterUser ()
	{
		m_uID = SystemInfo.deviceUniqueIdentifier;
		JSONObject jsonString = new JSONObject ();
		if (ButtonHandler._obj.b_isEditUserName) {
			LeaderboardData._obj.OnEditNameResetLeaderboard ();
			jsonString.AddField ("dId", PlayerPrefs.GetString ("m_did"));
		} else {
			jsonString.AddField ("uid", m_uID);
		}
		jsonString.AddField ("pName", GameManager._obj.m_userName);
		UTF8Encoding encoding = new UTF8Encoding ();
		Hashtable postHeader = new Hashtable ();
		postHeader.Add ("Content-Type", "text/json");
		Debug.Log (filterStr + "jsonString--------register  : " + jsonString.ToString ());
		
		var pData = encoding.GetBytes (jsonString.ToString ());
		
		WWW request = new WWW (link_register_user, pData);
		yield return request;
		if (request.error != null) {
			Debug.Log (filterStr + "-------------register error--------: " + request.error.ToString ());
		} else {
			Debug.Log (filterStr + "******************registration success*******************" + request.text.ToString ());
			
			var jd = JSON.Parse (request.text);
			// Only a reply whose result is true marks the player registered; the saved key and dId
			// feed GetHashKey and SubmitScore, which start right after.
			if (jd ["result"].AsBool) {
				PlayerPrefs.SetInt ("P_REGISTEREDUSER", 1);
				string m_key = jd ["data"] ["key"].Value;
				string m_did = jd ["data"] ["dId"].Value;
				PlayerPrefs.SetString ("m_key", m_key);
				PlayerPrefs.SetString ("m_did", m_did);
				transform.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (10000, 10000);
				m_SubmitScore ();
			}
		}
	}
}
