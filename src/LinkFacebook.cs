/*
 * Opens the Facebook page configured in SvcBuildRules when the ClickablePlaneScript on the same
 * object is pressed or released.
 */
using UnityEngine;
using System.Collections;


public class LinkFacebook : MonoBehaviour
{
	#region Private Members

	[SerializeField]
	private eClickType _clickTypeMouse = eClickType.ClickUp;
	[SerializeField]
	private eClickType _clickTypeTouch = eClickType.ClickUp;
	
	private enum eClickType
	{
		ClickUp,
		ClickDown,
	};
	#endregion

	#region MonoBehaviour Methods

	void ActionBtnLink()
	{
		Application.OpenURL(SvcBuildRules.Instance.lnkFacebook);
	}

	private IEnumerator ChangeResolutionAndOpenBrowser()
	{
		Screen.SetResolution(Screen.width / 2, Screen.height / 2, false);
		yield return new WaitForSeconds(2);
		Application.OpenURL(SvcBuildRules.Instance.lnkFacebook);
		while (true)
		{
			if (Input.GetMouseButtonDown(0))
				break;
			yield return new WaitForSeconds(0.001f);
		}
		Screen.SetResolution(Screen.width * 2, Screen.height * 2, true);
	}
	
	void Start ()
	{
		// _clickTypeMouse chooses between the press and release events. The handler is added once,
		// so each click opens the page once; a ClickablePlaneScript must sit on the same object.
		if (_clickTypeMouse == eClickType.ClickDown)
			GetComponent<ClickablePlaneScript>().ClickedDown += ActionBtnLink;
		else if (_clickTypeMouse == eClickType.ClickUp) GetComponent<ClickablePlaneScript>().ClickedUp += ActionBtnLink;
	}
		
	void Update () 
	{
	}

	#endregion
}
