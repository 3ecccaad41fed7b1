/*
 * Slides its object horizontally to a fraction of the screen width, on Start and on ForwardTweenX,
 * and to three times that distance on ReverseTweenX.
 */
using UnityEngine;

public class TweenX : MonoBehaviour {

	public float delay;
	public float time;
	public float multiplier;
	float moveToX;

	public static TweenX _obj;

	void Start () {
		_obj = this;
		moveToX =  Screen.width * multiplier;
		LeanTween.moveX(this.gameObject, moveToX,time).setEase(LeanTweenType.easeInOutExpo).setDelay(delay);
	}

	public void ForwardTweenX()
	{
		LeanTween.moveX(this.gameObject, moveToX,time).setEase(LeanTweenType.easeInOutExpo).setDelay(delay);
	}

	public void ReverseTweenX()
	{
		// With a multiplier of 0.5 on an 800-pixel-wide screen, forward goes to x 400 and reverse
		// to x 1200.
		LeanTween.moveX(this.gameObject, 3f*moveToX,time).setEase(LeanTweenType.easeInOutExpo).setDelay(delay);
	}
}
