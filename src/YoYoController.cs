/*
 * Shows a promo icon for one game from a shared rotation, pulses its scale slightly every frame,
 * and opens that game's link when tapped. Each Start advances the shared index, so each new load
 * shows the next game in the list.
 */
using UnityEngine;

public class YoYoController : MonoBehaviour
{

	float counter, scaleX, scaleY, posY;
	private float _size;
	public static YoYoController _obj;
	public GameObject rope;

	// Use this for initialization
	void Start ()
	{
		_size = 1.5f;
		posY = 7f;

		_obj = this;
		// Advances the shared rotation and wraps at totalYoyoGames, e.g. with 3 games the index
		// goes 1, 2, 0, 1.
		ThirdParties.i.showYoyoCounter += 1;
		if (ThirdParties.i.showYoyoCounter == ThirdParties.i.totalYoyoGames) {			
			ThirdParties.i.showYoyoCounter = 0;
		}
		if (ThirdParties.i.yoyoGamesList [ThirdParties.i.showYoyoCounter].image) {
			GetTextureForYoYo ();
		}
	
	}

	/// <summary>
	/// Only when YoYoActive is 1: builds a sprite from the 100 by 100 region at the texture origin
	/// with a centred pivot, and sets the rope animator's load flag.
	/// </summary>
	public void GetTextureForYoYo ()
	{
		if (ThirdParties.i.YoYoActive == 1) {
			Texture2D tex = (Texture2D)ThirdParties.i.yoyoGamesList [ThirdParties.i.showYoyoCounter].image;
			Sprite sprite = Sprite.Create (tex, new Rect (0, 0, 100, 100), new Vector2 (0.5f, 0.5f));
			transform.GetComponent<SpriteRenderer> ().sprite = sprite;
			rope.transform.GetComponent<Animator> ().SetBool ("load", true);
		}

	}
	
	// Update is called once per frame
	void Update ()
	{

		counter += 0.01f;
		// With _size 1.5, a sine from -1 to 1 gives (0.5 to 2.5) / 2 * 0.1 = 0.025 to 0.125, so
		// the scale stays between about 1.525 and 1.625; resetting at 10π, about 3142 frames,
		// keeps the counter small.
		scaleX = (Mathf.Sin (counter * 10) + _size) / 2 * 0.1f + _size;
		scaleY = (Mathf.Cos (counter * 10) + _size) / 2 * 0.1f + _size;
		transform.localScale = new Vector3 (scaleX, scaleY, 1);
		if (counter > 10 * Mathf.PI)
			counter = 0;

     

		if (Input.GetKeyDown (KeyCode.Mouse0)) {

			// A ray with zero direction tests only the point under the pointer, so only the icon's
			// own collider there opens the link; the tap is logged to both analytics calls before
			// the URL opens.
			RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);

			if (hit.collider != null && hit.collider.gameObject == gameObject) {   
				string url = ThirdParties.i.yoyoGamesList [ThirdParties.i.showYoyoCounter].game_Link;
				ThirdParties.i.FlurryEvents ("campaign : " + ThirdParties.i.yoyoGamesList [ThirdParties.i.showYoyoCounter].campaign);
				ThirdParties.i.GA_LogScreen ("campaign : " + ThirdParties.i.yoyoGamesList [ThirdParties.i.showYoyoCounter].campaign);
				Application.OpenURL (url);

			}

		}

	}

}
