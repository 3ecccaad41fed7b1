/*
 * Each frame drifts the object down 0.04 units and fades its material alpha by 0.02.
 */
using UnityEngine;

public class NumberAnimation : MonoBehaviour
{
	public float alpha = 1.0f;
	void Start ()
	{

	}

	void Update ()
	{
		transform.position = new Vector3(transform.position.x, transform.position.y - .04f, transform.position.z);
		GetComponent<Renderer>().material.color = new Color(1, 1, 1, alpha);
		alpha -= .02f;
	}
}
