/*
 * Shows a row of five stars for a wicket mode. GetStarCount turns a score into 0 to 5 stars using
 * that mode's thresholds from GameManager, and Start lights the first that many children and gives
 * the rest the empty-star sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarController : MonoBehaviour {

	public int num_wickets;
	int stars_achieved;
	int[] tempArray;

	public Sprite emptyStarSprite;

	public bool b_animatedStars;

	public Text scoreText;

	void Start () {
		if (b_animatedStars) {
			num_wickets = GameManager._obj.WICKETS_SELECTED;
		}
		tempArray = new int[5];
		stars_achieved = GetStarCount ();
		for (int i = 0; i < 5; i++){
			if (i <= stars_achieved - 1) {
				transform.GetChild (i).gameObject.SetActive (true);
			} else {
				Image[] imgArray= transform.GetChild(i).gameObject.GetComponentsInChildren<Image>();
				foreach(Image img in imgArray){
					img.sprite = emptyStarSprite;
				}

			}
		}
	}

	int GetStarCount()
	{
		int score = 0;
		if (!b_animatedStars) {
			// Non-animated stars use the saved best for this wicket count, while animated ones use
			// the current game's score.
			score = PlayerPrefs.GetInt ("wickets_" + num_wickets);
		} else {
			score = GameManager._obj.GAME_SCORE;
		}
		if (scoreText) {
			scoreText.text = "Best : " + score;
		}

		if (num_wickets == 1) {
			tempArray = GameManager._obj.WICKET_STAR_1;
		} else if (num_wickets == 3) {
			tempArray = GameManager._obj.WICKET_STAR_3;
		} else if (num_wickets == 5) {
			tempArray = GameManager._obj.WICKET_STAR_5;
		}

		// Each threshold the score reaches moves the count to that position, so thresholds 10, 20,
		// 30, 40, 50 and a score of 25 give 2. A nonzero score below every threshold still gets 1,
		// and a score of 0 gets 0.
		int starcount = 1;
		for (int i = 0; i < 5; i++){
			if(score >= tempArray[i])
			{
				starcount = i+1;
			}
		}

        if (starcount > 5) { starcount = 5; }
        if (score == 0) { starcount = 0; }

		Debug.Log ("num_wickets  :  " + num_wickets + "   stars   :  " + starcount);
		return starcount;
	}


}
