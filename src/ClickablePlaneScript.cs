/*
 * Turns the mouse messages of its own object into the events Clicked, ClickedDown and ClickedUp,
 * raised only while this component is enabled and clicks are authorized. The static
 * ClickAuthorized switch lets MenuNavigationScript allow clicks once the menus are ready.
 */
using UnityEngine;

public class ClickablePlaneScript : MonoBehaviour
{
	#region Events
	public event System.Action Clicked;
	public event System.Action ClickedDown;
	public event System.Action ClickedUp;
	#endregion

	#region Properties
	static public bool ClickAuthorized
	{
		get; set;
	}
	#endregion

	#region MonoBehaviour Methods

	void OnMouseDown()
	{
		if (enabled && ClickAuthorized && ClickedDown != null)
			ClickedDown();
	}

	void OnMouseUp()
	{
		if (enabled && ClickAuthorized && ClickedUp != null)
			ClickedUp();
	}

	void OnMouseUpAsButton()
	{
		if (enabled && ClickAuthorized && Clicked != null)
			Clicked();
	}

	#endregion
}
