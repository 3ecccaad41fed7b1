/*
 * Drives the game-over and leaderboard screens: it highlights the chosen wicket mode, posts the
 * score to a web service and shows the ranked list plus the player's own row. In GameOverScene
 * with internet, an unregistered device is registered first, storing a key and dId in PlayerPrefs;
 * then the score is posted with a SHA-1 hash, and only a successful post starts the leaderboard
 * fetch. Fetched rows are cached in one list per wicket count (1, 3 or 5), and tab presses reuse a
 * non-empty cache or refetch an empty one. A successful fetch stores the player's position, raises
 * local best values, hides the game-over panel, places the panels and fills pooled row strips.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Globalization;
using System.Text;
using System.Linq;
using System.Security.Cryptography;
using SimpleJSON;
using UnityEngine.UI;

public class LeaderboardData : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to this instance, so the most recently awakened copy is the one other code
	/// reaches.
	/// </summary>
	public static LeaderboardData _obj;
	/// <summary>
	/// Pool of row strips created by SetGridSize and reused across wicket tabs; it only grows, and
	/// index i holds the i-th ranked row.
	/// </summary>
	List<GameObject> LeaderboardStripArray;
	public GameObject m_strip;
	public GameObject _parentLeaderboardData;
	public GameObject youRank;
	public Transform buttonsParent;
	public Transform teamLeaderboard;

	public Transform replayBtn;
	public Transform menuBtn;

	public string link_register_user;
	public string link_update_score;
	public string link_get_leaderboard;

	string m_uID;
	public string m_userName;
	public int TOTAL_PLAYERS;
	public GameObject g_overScreen;

	/// <summary>
	/// The player's own rank, name, score and balls per wicket mode, filled from the first
	/// "position" entry of a fetch and shown in the youRank row.
	/// </summary>
	public RankData rank_1_wicket;
	public RankData rank_3_wicket;
	public RankData rank_5_wicket;


	public struct RankData
	{
		public string m_myRank;
		public string m_myName;
		public string m_myScore;
		public string m_myBalls;
	}

	/// <summary>
	/// Cached rows per wicket mode in server order; an empty list is what makes
	/// SetWicketWiseLeaderboard fetch again.
	/// </summary>
	public List<SetLeaderboradData> m_LeaderboardData_1;
	public List<SetLeaderboradData> m_LeaderboardData_3;
	public List<SetLeaderboradData> m_LeaderboardData_5;

	public struct SetLeaderboradData
	{
		public string s_name;
		public string s_score;
		public string s_balls;
	}

	public GameObject m_leaderboard;
	public int maxNameLength = 15;


	public Sprite _btnSprite;
	public Sprite _btnOriginalSprite;

	/// <summary>
	/// Prefixed to the request and response log lines below.
	/// </summary>
	string filterStr = "Telretix";

	void Awake ()
	{
		_obj = this;
		this.LeaderboardStripArray = new List<GameObject>();

		m_LeaderboardData_1 = new List<SetLeaderboradData>();
		m_LeaderboardData_3 = new List<SetLeaderboradData>();
		m_LeaderboardData_5 = new List<SetLeaderboradData>();

		// This block runs only in GameOverScene; in other scenes Awake just sets the singleton and
		// the empty caches.
		if (Application.loadedLevelName == "GameOverScene")
		{
			// Buttons at children 5, 6 and 7 stand for 1, 3 and 5 wickets, and the one matching
			// the played mode is highlighted; any other count highlights nothing here.
			if (GameManager._obj.WICKETS_SELECTED == 1)
			{
				SwapImage(buttonsParent.GetChild(5).GetComponentsInChildren<Image>(), 1);
			}
			else if (GameManager._obj.WICKETS_SELECTED == 3)
			{
				SwapImage(buttonsParent.GetChild(6).GetComponentsInChildren<Image>(), 3);
			}
			else if (GameManager._obj.WICKETS_SELECTED == 5)
			{
				SwapImage(buttonsParent.GetChild(7).GetComponentsInChildren<Image>(), 5);
			}
			// Moves child 2 to sibling index 4, which changes its draw order among the buttons,
			// since later siblings draw on top in Unity UI.
			buttonsParent.GetChild(2).SetSiblingIndex(4);

			// GAME_SCORE_NEW is what SubmitScore sends and hashes, so it is captured here before
			// Start begins the request.
			GameManager._obj.GAME_SCORE_NEW = GameManager._obj.GAME_SCORE;
			g_overScreen.transform.GetChild(2).GetComponent<Text>().text = GameManager._obj.GAME_SCORE.ToString();
			// Shows the stored wickets_<count> value, which GetLeaderBoard raises to the server
			// highscore when that is larger; after a 3-wicket game this reads wickets_3.
			g_overScreen.transform.GetChild(3).GetComponent<Text>().text = PlayerPrefs.GetInt("wickets_" + GameManager._obj.WICKETS_SELECTED).ToString();
		}



	}

	/// <summary>
	/// Emptying all three caches makes the next tab press for any mode fetch from the server again.
	/// </summary>
	public void OnEditNameResetLeaderboard()
	{
		m_LeaderboardData_1 = new List<SetLeaderboradData>();
		m_LeaderboardData_3 = new List<SetLeaderboradData>();
		m_LeaderboardData_5 = new List<SetLeaderboradData>();
	}

	/// <summary>
	/// Resets all three wicket buttons to the normal sprite and a white label, then gives btnImage
	/// the highlight sprite and turns the label for num black. The reset comes first so a
	/// previously chosen tab does not stay highlighted; a num other than 1, 3 or 5 leaves every
	/// label white.
	/// </summary>
	void SwapImage(UnityEngine.UI.Image[] btnImage, int num)
	{


		Image[] btnImage1 = buttonsParent.GetChild(5).GetComponentsInChildren<Image>();
		Image[] btnImage3 = buttonsParent.GetChild(6).GetComponentsInChildren<Image>();
		Image[] btnImage5 = buttonsParent.GetChild(7).GetComponentsInChildren<Image>();

		foreach (Image Image in btnImage1)
		{
			Image.sprite = this._btnOriginalSprite;
		}

		foreach (Image Image in btnImage3)
		{
			Image.sprite = this._btnOriginalSprite;
		}

		foreach (Image Image in btnImage5)
		{
			Image.sprite = this._btnOriginalSprite;
		}

		foreach (Image Image in btnImage)
		{
			Image.sprite = this._btnSprite;
		}

		buttonsParent.GetChild(5).transform.GetChild(0).GetComponent<Text>().color = Color.white;
		buttonsParent.GetChild(6).transform.GetChild(0).GetComponent<Text>().color = Color.white;
		buttonsParent.GetChild(7).transform.GetChild(0).GetComponent<Text>().color = Color.white;

		if (num == 1)
		{
			buttonsParent.GetChild(5).transform.GetChild(0).GetComponent<Text>().color = Color.black;
		}
		else if (num == 3)
		{
			buttonsParent.GetChild(6).transform.GetChild(0).GetComponent<Text>().color = Color.black;
		}
		else if (num == 5)
		{
			buttonsParent.GetChild(7).transform.GetChild(0).GetComponent<Text>().color = Color.black;
		}

	}

	/// <summary>
	/// Starts the network chain: registered devices submit straight away, others register and
	/// submit from RegisterUser on success. Offline, the Leaderboard object is deactivated instead,
	/// and since GameObject.Find returns only active objects it is no longer found by name.
	/// </summary>
	void Start()
	{
		if (Application.loadedLevelName == "GameOverScene"){
			if (ThirdParties.i.IsInternetAvailable()){
				if (PlayerPrefs.GetInt("P_REGISTEREDUSER") == 1){
					m_SubmitScore();
				}
				else{
					m_RegisterGamer();
				}
			}
			else{
				Debug.Log("*************Disable Leader board**************");
				GameObject obj = GameObject.Find("Leaderboard");
				if (obj){
					obj.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Ensures at least as many strips exist as rows cached for level; existing strips are kept, so
	/// a shorter list leaves extra strips in place. An unknown level gives size 0 and adds nothing.
	/// </summary>
	void SetGridSize(int level)
	{
		int size = 0;
		if (level == 1)
		{
			size = m_LeaderboardData_1.Count;
		}

		else if (level == 3)
		{
			size = m_LeaderboardData_3.Count;
		}

		else if (level == 5)
		{
			size = m_LeaderboardData_5.Count;
		}

		for (int i = 0; i < size; i++)
		{
			// The count check makes the loop add only the missing strips: with 4 strips and 10
			// rows, six iterations each add one.
			if (LeaderboardStripArray.Count < size)
			{
				
				GameObject obj = Instantiate(m_strip, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				// SetParent keeps world scale by default, so the local scale is reset to 1
				// afterwards.
				obj.transform.SetParent(_parentLeaderboardData.transform);
				obj.transform.localScale = new Vector3(1f, 1f, 1f);
				LeaderboardStripArray.Add(obj);
			}
		}
		Debug.Log("#########################    "+ size);
		RectTransform _scrollRect = GetComponent<RectTransform>();
		// Content height grows only past ten rows, 33 units per extra row: 14 rows give 4 × 33 =
		// 132. At ten or fewer rows the previous size is kept.
		if (size > 10)
		{
			int extraMembers = size - 10;
			_scrollRect.sizeDelta = new Vector2(0f, 33 * extraMembers);
		}

		Debug.Log("$$$$$$$$$$$$$$$$$$$$$$$$$");
	}

	/// <summary>
	/// Tab handler: highlights the pressed mode, then shows the cached rows or, when the cache is
	/// empty, fetches them, and the fetch fills the strips if it succeeds and the Leaderboard
	/// object was found. Values other than 1, 3 and 5 do nothing.
	/// </summary>
	public void SetWicketWiseLeaderboard(int num)
	{
		Debug.Log("Wickets :  " + num);
		if (num == 1)
		{
			SwapImage(buttonsParent.GetChild(5).GetComponentsInChildren<Image>(), 1);
			if (m_LeaderboardData_1.Count > 0)
			{
				SetLeaderboardData(m_LeaderboardData_1, 1);
			}
			else
			{
				m_GetLeaderBoard(num);
			}
		}
		else if (num == 3)
		{
			SwapImage(buttonsParent.GetChild(6).GetComponentsInChildren<Image>(), 3);
			if (m_LeaderboardData_3.Count > 0)
			{
				SetLeaderboardData(m_LeaderboardData_3, 3);
			}
			else
			{
				m_GetLeaderBoard(num);
			}
		}
		else if (num == 5)
		{
			SwapImage(buttonsParent.GetChild(7).GetComponentsInChildren<Image>(), 5);
			if (m_LeaderboardData_5.Count > 0)
			{
				SetLeaderboardData(m_LeaderboardData_5, 5);
			}
			else
			{
				m_GetLeaderBoard(num);
			}
		}
	}

	/// <summary>
	/// Writes row i into strip i with rank i + 1, so the shown rank follows list order rather than
	/// a server rank field; strip children 1 to 4 hold rank, name, score and balls.
	/// </summary>
	public void SetLeaderboardData(List<SetLeaderboradData> m_LeaderboardData, int level)
	{
		SetGridSize(level);
		for (int i = 0; i < m_LeaderboardData.Count; i++)
		{

			LeaderboardStripArray[i].transform.GetChild(1).gameObject.GetComponent<Text>().text = (i+1).ToString();
			string name = m_LeaderboardData[i].s_name;
			// Each word is capitalised, then long names are cut: with maxNameLength 15, a
			// 20-character name keeps its first 15 characters plus "...", 18 in all.
			name = FirstCharToUpper(name);
			if (name.Length > maxNameLength){
				name = name.Remove(maxNameLength, name.Length - maxNameLength);
				name = name + "...";
			}

			LeaderboardStripArray[i].transform.GetChild(2).gameObject.GetComponent<Text>().text = name;
			LeaderboardStripArray[i].transform.GetChild(3).gameObject.GetComponent<Text>().text = m_LeaderboardData[i].s_score;
			LeaderboardStripArray[i].transform.GetChild(4).gameObject.GetComponent<Text>().text = m_LeaderboardData[i].s_balls;
		}
			string m_rank = string.Empty;
			string m_score = string.Empty;
			string m_balls = string.Empty;

		// The player's own row comes from rank_<level> as filled by the latest fetch, and its
		// score also raises the float best BEST_SCORE_<level>, so a position score "120" over a
		// stored 95 replaces it.
		if (level == 1)
		{
			m_rank = rank_1_wicket.m_myRank;
			m_score = rank_1_wicket.m_myScore;
			m_balls = rank_1_wicket.m_myBalls;
			float bs = PlayerPrefs.GetFloat("BEST_SCORE_1");

			// An empty or non-numeric position score leaves the stored best as it is.
			if (float.TryParse(m_score, out float myScore) && myScore > bs)
			{
				PlayerPrefs.SetFloat("BEST_SCORE_1", myScore);
			}
		}

		else if (level == 3)
		{
			m_rank = rank_3_wicket.m_myRank;
			m_score = rank_3_wicket.m_myScore;
			m_balls = rank_3_wicket.m_myBalls;
			float bs = PlayerPrefs.GetFloat("BEST_SCORE_3");

			if (float.TryParse(m_score, out float myScore) && myScore > bs)
			{
				PlayerPrefs.SetFloat("BEST_SCORE_3", myScore);
			}

		}

		else if (level == 5)
		{
			m_rank = rank_5_wicket.m_myRank;
			m_score = rank_5_wicket.m_myScore;
			m_balls = rank_5_wicket.m_myBalls;
			float bs = PlayerPrefs.GetFloat("BEST_SCORE_5");

			if (float.TryParse(m_score, out float myScore) && myScore > bs)
			{
				PlayerPrefs.SetFloat("BEST_SCORE_5", myScore);
			}
		}

		// Child order in youRank is rank, name, score, balls, and the name cell always reads
		// "You".
		youRank.transform.GetChild(0).gameObject.GetComponent<Text>().text = m_rank;
		youRank.transform.GetChild(1).gameObject.GetComponent<Text>().text = "You";
		youRank.transform.GetChild(2).gameObject.GetComponent<Text>().text = m_score;
		youRank.transform.GetChild(3).gameObject.GetComponent<Text>().text = m_balls;
	}

	/// <summary>
	/// Title-cases every word with the current culture, e.g. "john smith" becomes "John Smith";
	/// ToTitleCase leaves all-uppercase words unchanged.
	/// </summary>
	string FirstCharToUpper(string input)
	{
		return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(input);
	}

	public void m_RegisterGamer()
	{
		StartCoroutine(RegisterUser());
	}

	/// <summary>
	/// Posts the device identifier and saved player name as UTF-8 JSON; WWW with a body sends a
	/// POST. A true "result" marks the device registered, stores the key used by GetHashKey and the
	/// dId sent with later requests, hides the name entry and chains into score submission. Errors
	/// only log and a false result does nothing, so the next game-over registers again.
	/// </summary>
	IEnumerator RegisterUser()
	{
		m_uID = SystemInfo.deviceUniqueIdentifier;
		Debug.Log("m_uID    :    " + m_uID);
		m_userName = PlayerPrefs.GetString("m_pname");

		JSONObject jsonString = new JSONObject();
		jsonString.AddField("uid", m_uID);
		jsonString.AddField("pName", m_userName);

		UTF8Encoding encoding = new UTF8Encoding();
		Hashtable postHeader = new Hashtable();
		postHeader.Add("Content-Type", "text/json");

		Debug.Log(filterStr + "jsonString--------register  : " + jsonString.ToString());

		byte[] pData = encoding.GetBytes(jsonString.ToString());
		WWW request = new WWW(link_register_user, pData);
		
		yield return request;

		if (request.error != null){
			Debug.Log(filterStr + "-------------register error--------: " + request.error.ToString());
		}
		else{
			Debug.Log(filterStr + "******************registration success*******************" + request.text.ToString());
			var jd = JSON.Parse(request.text);	

			if (jd["result"].AsBool){
				PlayerPrefs.SetInt("P_REGISTEREDUSER", 1);
				string m_key = jd["data"]["key"].Value;
				string m_did = jd["data"]["dId"].Value;
				PlayerPrefs.SetString("m_key", m_key);
				PlayerPrefs.SetString("m_did", m_did);

				GameObject m_login = GameObject.Find("EnterName");
				if (m_login){
					m_login.SetActive(false);
				}
				m_SubmitScore();
			}
		}
	}

	/// <summary>
	/// The Leaderboard object is looked up before the request because GetLeaderBoard only lays out
	/// and fills the panel when it was found.
	/// </summary>
	public void m_SubmitScore()
	{
		m_leaderboard = GameObject.Find("Leaderboard");
		StartCoroutine(SubmitScore());
	}

	/// <summary>
	/// Sends dId, name, score, balls faced, wicket level and a hash of the score with the stored
	/// key, so registration must have stored that key first. Only a successful post leads to the
	/// fetch for the played mode.
	/// </summary>
	IEnumerator SubmitScore()
	{
		string m_hash_key = GetHashKey(GameManager._obj.GAME_SCORE_NEW, PlayerPrefs.GetString("m_key"));
		string m_did = PlayerPrefs.GetString("m_did");
		string m_name = PlayerPrefs.GetString("m_pname");
		string m_score = GameManager._obj.GAME_SCORE_NEW.ToString();
		string m_balls = GameManager._obj.BALLS_FACED.ToString();

		JSONObject jsonString = new JSONObject();
		jsonString.AddField("dId", m_did);
		jsonString.AddField("pName", m_name);
		jsonString.AddField("score", m_score);
		jsonString.AddField("ball", m_balls);
		jsonString.AddField("hash", m_hash_key);
		jsonString.AddField("level", GameManager._obj.WICKETS_SELECTED);

		UTF8Encoding encoding = new UTF8Encoding();
		Hashtable postHeader = new Hashtable();
		postHeader.Add("Content-Type", "text/json");


		Debug.Log(filterStr + "  link_update_score jsonString: " + jsonString);
		byte[] pData = encoding.GetBytes(jsonString.ToString());
		WWW request = new WWW(link_update_score, pData);

		yield return request;

		if (request.error != null)
		{
			Debug.Log(filterStr + "  update_score   request error: " + request.error.ToString());
		}
		else
		{
			Debug.Log(filterStr + "******************score update success*******************" + request.text.ToString());
			m_GetLeaderBoard(GameManager._obj.WICKETS_SELECTED);
		}
	}
	/// <summary>
	/// Hides the team panel by moving it to (1000, 1000) rather than deactivating it;
	/// ShowDirectLeaderboard or a successful fetch moves it back.
	/// </summary>
	public void HideLeaderboard()
	{
		teamLeaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(1000, 1000);
	}
	

	/// <summary>
	/// Shows an Android progress dialog that GetLeaderBoard hides in both its error and success
	/// branches.
	/// </summary>
	public void m_GetLeaderBoard(int level)
	{
		EtceteraAndroid.showProgressDialog("Gloabal Leaderboard", "Fetching Leaderboard Data");
		StartCoroutine(GetLeaderBoard(level));
	}

	/// <summary>
	/// Clears the cache for Level before sending, so while waiting or after an error the list is
	/// empty and a later tab press fetches again.
	/// </summary>
	IEnumerator GetLeaderBoard(int Level)
	{
		if (Level == 1)
		{
			m_LeaderboardData_1 = new List<SetLeaderboradData>();
		}
		else if (Level == 3)
		{
			m_LeaderboardData_3 = new List<SetLeaderboradData>();
		}
		else if (Level == 5)
		{
			m_LeaderboardData_5 = new List<SetLeaderboradData>();
		}

		string m_dId = PlayerPrefs.GetString("m_did");
		JSONObject jsonString = new JSONObject(JSONObject.Type.OBJECT);
		jsonString.AddField("dId", m_dId);
		jsonString.AddField("level", Level);
		

		UTF8Encoding encoding = new UTF8Encoding();
		Hashtable postHeader = new Hashtable();
		postHeader.Add("Content-Type", "text/json");

		Debug.Log(filterStr + "   link_get_leaderboard jsonString: " + jsonString);
		byte[] pData = System.Text.Encoding.ASCII.GetBytes(jsonString.ToString());
		WWW request = new WWW(link_get_leaderboard, pData);
		
		yield return request;

		if (request.error != null){
			EtceteraAndroid.hideProgressDialog();
			Debug.Log(filterStr + "    get_leaderboard  request error: " + request.error.ToString());
		}
		else{
			EtceteraAndroid.hideProgressDialog();
			// Cleared again after the response, so rows go into an empty list even if another
			// fetch for the same level filled it in the meantime.
			if (Level == 1)
			{
				m_LeaderboardData_1 = new List<SetLeaderboradData>();
			}
			else if (Level == 3)
			{
				m_LeaderboardData_3 = new List<SetLeaderboradData>();
			}
			else if (Level == 5)
			{
				m_LeaderboardData_5 = new List<SetLeaderboradData>();
			}

			Debug.Log(filterStr + "    ******************get_leaderboard success*******************" + request.text.ToString());
			var jd = JSON.Parse(request.text);	
			if (jd["result"].AsBool)
			{
				// Every returned entry becomes a row in server order, and TOTAL_PLAYERS is the
				// number of entries in this response.
				int m_length = jd["data"]["leaderboard"].Count;
				TOTAL_PLAYERS = m_length;
				Debug.Log("name\t\t Score");


				for (int i = 0; i < m_length; i++)
				{
					string s_name	= jd["data"]["leaderboard"][i]["name"].Value;
					string s_score	= jd["data"]["leaderboard"][i]["highscore"].Value;
					string s_balls	= jd["data"]["leaderboard"][i]["balls"].Value;

					if (Level == 1)
					{
						m_LeaderboardData_1.Add(new SetLeaderboradData() { s_name = s_name, s_score = s_score, s_balls =  s_balls});
					}
					else if (Level == 3)
					{
						m_LeaderboardData_3.Add(new SetLeaderboradData() { s_name = s_name, s_score = s_score, s_balls = s_balls });
						Debug.Log("Success sssssssssssssss    " + m_LeaderboardData_3.Count);
					}
					else if (Level == 5)
					{
						m_LeaderboardData_5.Add(new SetLeaderboradData() { s_name = s_name, s_score = s_score, s_balls = s_balls });
					}
					Debug.Log (s_name + "\t\t" + s_score);
				}
				// The position highscore is kept here as an int in wickets_<level>, while
				// SetLeaderboardData later keeps the same value as a float in BEST_SCORE_<level>.
				if (Level == 1)
				{
					// Reads only the first entry of "position"; a missing or non-integer highscore
					// leaves the local best as it is.
					rank_1_wicket.m_myRank = jd["data"]["position"][0]["rank"].Value;
					rank_1_wicket.m_myName = jd["data"]["position"][0]["name"].Value;
					rank_1_wicket.m_myScore = jd["data"]["position"][0]["highscore"].Value;
					rank_1_wicket.m_myBalls = jd["data"]["position"][0]["balls"].Value;

					if (int.TryParse(rank_1_wicket.m_myScore, out int myScore) && myScore > PlayerPrefs.GetInt("wickets_1"))
					{
						PlayerPrefs.SetInt("wickets_1", myScore);
					}
				}
				else if (Level == 3)
				{
					rank_3_wicket.m_myRank = jd["data"]["position"][0]["rank"].Value;
					rank_3_wicket.m_myName = jd["data"]["position"][0]["name"].Value;
					rank_3_wicket.m_myScore = jd["data"]["position"][0]["highscore"].Value;
					rank_3_wicket.m_myBalls = jd["data"]["position"][0]["balls"].Value;

					if (int.TryParse(rank_3_wicket.m_myScore, out int myScore) && myScore > PlayerPrefs.GetInt("wickets_3"))
					{
						PlayerPrefs.SetInt("wickets_3", myScore);
					}
				}
				else if (Level == 5)
				{
					rank_5_wicket.m_myRank = jd["data"]["position"][0]["rank"].Value;
					rank_5_wicket.m_myName = jd["data"]["position"][0]["name"].Value;
					rank_5_wicket.m_myScore = jd["data"]["position"][0]["highscore"].Value;
					rank_5_wicket.m_myBalls = jd["data"]["position"][0]["balls"].Value;

					if (int.TryParse(rank_5_wicket.m_myScore, out int myScore) && myScore > PlayerPrefs.GetInt("wickets_5"))
					{
						PlayerPrefs.SetInt("wickets_5", myScore);
					}
				}


				// The game-over panel is hidden only after a successful parse, so a failed fetch
				// leaves it on screen.
				if (g_overScreen){
					g_overScreen.SetActive(false);
				}

				// Layout and row filling need the Leaderboard object found by m_SubmitScore; when
				// it is null the rows stay cached and are drawn on the next tab press.
				if (m_leaderboard){

					if (Application.loadedLevelName == "GameOverScene"){
						// In the game-over scene the replay and menu buttons are placed 260 units
						// either side of centre.
						replayBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(260, 100);
						menuBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(-260, 100);
					}
					
					// With a banner showing the panels take the banner layout, otherwise the
					// default one; a 4:3 screen then overrides both positions whatever the banner
					// state.
					if (ThirdParties.i.isBannerActiveOutgame == 1){
						m_leaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(210, 210);
						teamLeaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 180);
					}
					else{
						teamLeaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(-220	, -40);
						m_leaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(0 , 220);
					}
					if (AspectRatio.GetAspectRatio(Screen.width, Screen.height) == new Vector2(4, 3)){
						teamLeaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(-220, 10);
						m_leaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 270);
					}
					if (_obj != null)
					{
						if (Level == 1)
						{
							SetLeaderboardData(m_LeaderboardData_1, Level);
						}
						else if (Level == 3)
						{
							SetLeaderboardData(m_LeaderboardData_3, Level);
						}
						else if (Level == 5)
						{
							SetLeaderboardData(m_LeaderboardData_5, Level);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Applies the same banner and 4:3 placement as a successful fetch without any request or row
	/// update, using m_leaderboard as last found by m_SubmitScore.
	/// </summary>
	public void ShowDirectLeaderboard(){
		if (ThirdParties.i.isBannerActiveOutgame == 1){
			m_leaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(210, 210);
			teamLeaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 180);
		}
		else{
			teamLeaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(-220	, -40);
			m_leaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(0 , 220);
		}
		if (AspectRatio.GetAspectRatio(Screen.width, Screen.height) == new Vector2(4, 3)){
			teamLeaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(-220, 10);
			m_leaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 270);
		}
	}
	/// <summary>
	/// Hashes score.ToString() followed by the key as ASCII with SHA-1 and returns 40 lowercase hex
	/// characters: BitConverter gives "A1-B2-…", and removing dashes and lowering gives "a1b2…".
	/// The score text follows the current culture's number format.
	/// </summary>
	string GetHashKey(float score, string key)
    {
        string m_data = score.ToString() + key;
		Debug.Log("m_data  :  " + score.ToString());
		
		System.Text.ASCIIEncoding thisAscii = new System.Text.ASCIIEncoding();
        SHA1Managed sha1 = new SHA1Managed();
        byte[] hashCode = sha1.ComputeHash(thisAscii.GetBytes(m_data));
        string str = BitConverter.ToString(hashCode).Replace("-", String.Empty).ToLowerInvariant();
		Debug.Log("str  :  " + str.ToString());
		return str;
    }
}
