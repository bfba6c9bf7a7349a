/*
 * Manages the profile slots screen, where the four arrays are indexed by slot and must line up
 * with WBProfileManager.ListOfProfiles. After a short delay it wires each slot. Delete buttons
 * open a confirmation, the toggles act as a radio group that switches the active profile and
 * reloads the scene, and the text boxes create a profile when a name is entered. Empty slots show
 * a localised empty label, filled ones the profile name, and the active slot starts toggled on.
 */
using UnityEngine;
using System.Collections;

public class MenuProfileHandlingScript : MonoBehaviour
{
	#region Public Members
	public ToggleablePlaneScript[]		_profilesToggles			= null;
	public TextBoxScript[]				_profilesTextBoxes			= null;
	public ClickablePlaneScript[]		_deleteProfilesButtons		= null;
	public FocusableScript[]			_profilesFocus				= null;
	#endregion

	#region MonoBehaviour Methods

	// Use this for initialization
	void Start () 
	{
		// Wiring waits 0.01 s in DelayedStart before running.
		StartCoroutine("DelayedStart");
	}

	#endregion

	#region Functions
	public int ToDeleteProfile
	{
		get; set;
	}
	public void DeleteProfile()
	{
		// The active profile cannot be deleted, so a request for it is ignored.
		if (ToDeleteProfile != WBProfileManager.Instance.CurrentProfile)
		{
			WBProfileManager.Instance.DeleteProfile(ToDeleteProfile);

			// Both handlers are added on each delete click, so both are removed here; otherwise they
			// would run again on a later confirmation.
			MenuNavigationScript.Instance._confirmYesButton.ClickedUp -= DeleteProfile;
			MenuNavigationScript.Instance._confirmNoButton.ClickedUp -= CancelDeleteProfile;
			// Returns to the menu recorded as LastMenu.
			MenuNavigationScript.Instance.ActivateMenu(GameObject.Find(MenuNavigationScript.LastMenu).GetComponent<MenuGroupScript>());
		}
	}
	
	public void CancelDeleteProfile()
	{
		// Both removed for the same reason as in DeleteProfile.
		MenuNavigationScript.Instance._confirmYesButton.ClickedUp -= DeleteProfile;
		MenuNavigationScript.Instance._confirmNoButton.ClickedUp -= CancelDeleteProfile;
		MenuNavigationScript.Instance.ActivateMenu(GameObject.Find(MenuNavigationScript.LastMenu).GetComponent<MenuGroupScript>());
	}
	#endregion

	#region Coroutines

	void DelayedStartBugWorkAround()
	{
		int i = 0;
		
		foreach (var btnDelete in _deleteProfilesButtons)
		{
			// Copies the index so each handler keeps its own slot number.
			int j = i;
			btnDelete.Clicked += () => 
			{ 
				MenuNavigationScript.Instance.ActivateMenu(MenuNavigationScript.Instance._confirmScreen.GetComponent<MenuGroupScript>());
				// The slot is stored here for DeleteProfile to read when yes is pressed.
				ToDeleteProfile = j;
				MenuNavigationScript.Instance._confirmYesButton.ClickedUp += DeleteProfile;
				MenuNavigationScript.Instance._confirmNoButton.ClickedUp += CancelDeleteProfile;
			};
			
			// Delete is hidden for empty slots and for the active profile.
			if (WBProfileManager.Instance.ListOfProfiles[i] == null || i == WBProfileManager.Instance.CurrentProfile)
			{	
				btnDelete.gameObject.SetActiveRecursively(false);
			}
			else 
			{
				btnDelete.gameObject.SetActiveRecursively(true);
			}
			
			++i;
		}
		
		i = 0;
		foreach (var planeToggle in _profilesToggles)
		{
			int j = i;
			// Toggling slot j untoggles and re-enables every other toggle and disables j's own, so
			// only one stays selected.
			planeToggle.Toggled += () => 
			{ 
				int k = 0;
				foreach (var otherPlaneToggle in _profilesToggles)
				{
					if (k != j)
					{
						otherPlaneToggle.enabled = true;
						otherPlaneToggle.ManualUntoggle();
						otherPlaneToggle.Untoggle();
					}
					else
					{
						otherPlaneToggle.enabled = false;
						
						// Toggling the slot that is already active does not reload the scene.
						if (WBProfileManager.Instance.CurrentProfile != j)
						{
							WBProfileManager.Instance.CurrentProfile = j;
							PlayerPrefs.SetInt("LastProfile", j);
							// Reloading the current scene reruns every Start with the new profile.
							Application.LoadLevel(Application.loadedLevel);
						}
					}
					++k;
				}
			};
			
			if (WBProfileManager.Instance.ListOfProfiles[i] == null)
			{
				planeToggle.gameObject.SetActiveRecursively(false);
			}
			else
			{
				planeToggle.gameObject.SetActiveRecursively(true);
			}
			
			// The active slot starts toggled on.
			if (i == WBProfileManager.Instance.CurrentProfile)
			{
				planeToggle.ManualToggle();
				planeToggle.Toggle();
			}
			
			++i;
		}
		
		i = 0;
		foreach (var focusable in _profilesFocus)
		{
			// The focus object is shown for empty slots and hidden for filled ones.
			if (WBProfileManager.Instance.ListOfProfiles[i] == null )
				focusable.gameObject.SetActiveRecursively(true);
			else
				focusable.gameObject.SetActiveRecursively(false);
			
			++i;
		}
		
		for (i = 0; i < _profilesTextBoxes.Length; ++i)
		{
			int j = i;
			var textBox = _profilesTextBoxes[j];
			_profilesTextBoxes[j].EditionStopped += () => 
			{
				// A non-blank name creates the profile in slot j, shows that slot's delete button and
				// toggle, hides its focus object as for any filled slot, and toggles it on.
				if (textBox.Text.Trim() != string.Empty)
				{
					WBProfileManager.Instance.CreateProfile(j, textBox.Text);
					_deleteProfilesButtons[j].gameObject.SetActiveRecursively(true);
					_profilesFocus[j].gameObject.SetActiveRecursively(false);
					_profilesToggles[j].gameObject.SetActiveRecursively(true);
					_profilesToggles[j].Toggle();
				}
				else
				{
					// A blank name is cleared and shown as the localised empty label again.
					_profilesTextBoxes[j].Text = string.Empty;
					_profilesTextBoxes[j].GetComponent<TextMesh>().text = LocalisationKit.Instance.Translate("id", WBProfileManager.Instance.GetLang(), "ID_EMPTY");
				}
			};
			
			// Empty slots keep empty text and show the localised empty label, while filled slots
			// show the profile name.
			if (WBProfileManager.Instance.ListOfProfiles[j] == null)
			{
				_profilesTextBoxes[j].Text = string.Empty;
				_profilesTextBoxes[j].GetComponent<TextMesh>().text = LocalisationKit.Instance.Translate("id", WBProfileManager.Instance.GetLang(), "ID_EMPTY");
			}
			else
			{
				_profilesTextBoxes[j].Text = WBProfileManager.Instance.ListOfProfiles[j].ProfileName;
			}
		}
	}
	
	private IEnumerator DelayedStart()
	{
		yield return new WaitForSeconds(0.01f);
		
		DelayedStartBugWorkAround();
		
		yield return new WaitForSeconds(0.1f);
	}
	#endregion
}
