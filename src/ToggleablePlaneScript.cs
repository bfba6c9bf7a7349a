/*
 * A plane that a click toggles on while it is enabled. Toggle sets the state and raises Toggled;
 * Untoggle only clears it, so a radio-group handler may call it from inside Toggled. ManualToggle
 * and ManualUntoggle set the state without any event.
 */
using UnityEngine;

public class ToggleablePlaneScript : MonoBehaviour
{
	#region Public Members
	public bool _isToggled = false;
	#endregion

	#region Events
	public event System.Action Toggled;
	#endregion

	#region MonoBehaviour Methods

	void OnMouseUpAsButton()
	{
		if (enabled && ClickablePlaneScript.ClickAuthorized && !_isToggled)
			Toggle();
	}

	#endregion

	#region Public Methods

	public void ManualToggle()
	{
		_isToggled = true;
	}

	public void ManualUntoggle()
	{
		_isToggled = false;
	}

	public void Toggle()
	{
		_isToggled = true;
		if (Toggled != null)
			Toggled();
	}

	public void Untoggle()
	{
		_isToggled = false;
	}

	#endregion
}
