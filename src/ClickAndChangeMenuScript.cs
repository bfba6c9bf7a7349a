/*
 * Opens the menu _nextMenu through MenuNavigationScript when the ClickablePlaneScript on the same
 * object is released.
 */
using UnityEngine;

public class ClickAndChangeMenuScript : MonoBehaviour
{
	#region Public Members
	public MenuGroupScript _nextMenu = null;
	#endregion

	#region MonoBehaviour Methods

	void Start()
	{
		GetComponent<ClickablePlaneScript>().ClickedUp += () => MenuNavigationScript.Instance.ActivateMenu(_nextMenu);
	}

	#endregion
}
