using UnityEngine;

public class ButtonHandler : MonoBehaviour
{
	public static ButtonHandler _obj;

	// Set while the player edits the name, so the next registration renames the stored dId.
	public bool b_isEditUserName;

	void Awake ()
	{
		_obj = this;
	}
}
