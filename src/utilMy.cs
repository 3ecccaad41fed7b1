using UnityEngine;

public class utilMy
{
	/// <summary>
	/// A screen whose diagonal, in pixels over dpi, is under 7 inches is a phone's.
	/// </summary>
	public static bool isPhone (int width, int height, float dpi)
	{
		float inches = Mathf.Sqrt ((float)width * width + (float)height * height) / dpi;
		return inches < 7f;
	}
}
