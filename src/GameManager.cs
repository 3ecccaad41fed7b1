using UnityEngine;

/// <summary>
/// Holds the match and player state that the scenes share; the first one is kept across scenes and
/// a later copy destroys itself.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager _obj;

	public Vector3 SCREEN_SIZE;
	public bool b_updateShown;

	// The mode last chosen (1, 3 or 5 wickets) and the last match's result.
	public int WICKETS_SELECTED = 1;
	public int GAME_SCORE;
	public int GAME_SCORE_NEW;
	public int BALLS_FACED;

	// Five ascending score thresholds per mode, one per star.
	public int[] WICKET_STAR_1 = { 10, 20, 30, 40, 50 };
	public int[] WICKET_STAR_3 = { 20, 40, 60, 80, 100 };
	public int[] WICKET_STAR_5 = { 30, 60, 90, 120, 150 };

	public bool b_editName;
	public bool m_isBadWordsFetched;
	public string m_userName = "";
	public int maxNameLength = 10;
	public bool m_isEnterNameOn;

	void Awake ()
	{
		if (_obj) {
			Destroy (this.gameObject);
		} else {
			_obj = this;
			DontDestroyOnLoad (this);
		}
	}
}
