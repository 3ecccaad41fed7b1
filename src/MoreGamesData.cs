using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "more games" grid: one entry per game in ThirdParties.i.moreGamesList, each showing the
/// game's fetched image on its Image and its name on the Text of its first child.
/// </summary>
public class MoreGamesData : MonoBehaviour
{
	public static MoreGamesData _obj;
	public GameObject m_gameEntry;
	public GameObject _parentMoreGames;

	void Awake ()
	{
		_obj = this;
	}

	// Games fetched while the splash was up are shown as soon as the grid starts.
	void Start ()
	{
		InitGrid ();
		SetMoreGamesImage ();
	}

	/// <summary>
	/// Adds entries until there is one per game; entries are never removed.
	/// </summary>
	public void InitGrid ()
	{
		for (int i = _parentMoreGames.transform.childCount; i < ThirdParties.i.moreGamesList.Count; i++) {
			GameObject obj = Instantiate (m_gameEntry, new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
			obj.transform.SetParent (_parentMoreGames.transform);
			obj.transform.localScale = new Vector3 (1f, 1f, 1f);
		}
	}

	public void SetMoreGamesImage ()
	{
		for (int i = 0; i < ThirdParties.i.moreGamesList.Count; i++) {
			Transform entry = _parentMoreGames.transform.GetChild (i);
			Texture2D tex = (Texture2D)ThirdParties.i.moreGamesList [i].image;
			if (tex) {
				entry.GetComponent<Image> ().sprite = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
			}
			entry.GetChild (0).GetComponent<Text> ().text = ThirdParties.i.moreGamesList [i].game_name;
		}
	}
}
