/*
 * When the first profile's name box finishes editing with non-blank text, creates the profile in
 * slot 0 and makes it current. It saves slot 0 as LastProfile and loads the menus scene. Blank
 * text is ignored, so editing can start again.
 */
using UnityEngine;

public class MenuProfileCreateFirstProfileScript : MonoBehaviour
{
	#region Public Members
	public MenuGroupScript		_dummyMenu				= null;
	public TextBoxScript		_profileNameTextBox		= null;
	#endregion

	#region MonoBehaviour Methods

	// Use this for initialization
	void Start () 
	{
		if (_profileNameTextBox != null)
		{
			_profileNameTextBox.EditionStopped += () => 
			{
				if (_profileNameTextBox.Text.Trim() != string.Empty)
				{
					WBProfileManager.Instance.CreateProfile(0, _profileNameTextBox.Text);
					WBProfileManager.Instance.CurrentProfile = 0;
					PlayerPrefs.SetInt("LastProfile", 0);
					Application.LoadLevelAsync("WBMenusScene");
				}
			};
		}
	}
	
	#endregion
}
