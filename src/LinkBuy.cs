/*
 * Opens the store page for the build's platform when the ClickablePlaneScript on the same object
 * is pressed or released.
 */
using UnityEngine;


public class LinkBuy : MonoBehaviour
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
		// Each URL comes from SvcBuildRules according to ePlatformLnk; a platform value not listed
		// in this chain opens nothing.
		if (SvcBuildRules.Instance.ePlatformLnk == SvcBuildRules.EPlatform.iOs)
			Application.OpenURL(SvcBuildRules.Instance.lnkBuyAppIOs);
		else if (SvcBuildRules.Instance.ePlatformLnk == SvcBuildRules.EPlatform.iOs_HD)
			Application.OpenURL(SvcBuildRules.Instance.lnkBuyAppIOsHD);
		else if (SvcBuildRules.Instance.ePlatformLnk == SvcBuildRules.EPlatform.Android)
			Application.OpenURL(SvcBuildRules.Instance.lnkBuyAppAndroid);
		else if (SvcBuildRules.Instance.ePlatformLnk == SvcBuildRules.EPlatform.Android_HD)
			Application.OpenURL(SvcBuildRules.Instance.lnkBuyAppAndroidHD);
		else if (SvcBuildRules.Instance.ePlatformLnk == SvcBuildRules.EPlatform.PC)
			Application.OpenURL(SvcBuildRules.Instance.lnkBuyAppPC);
		else if (SvcBuildRules.Instance.ePlatformLnk == SvcBuildRules.EPlatform.Mac)
			Application.OpenURL(SvcBuildRules.Instance.lnkBuyAppMac);

	}
	void Start ()
	{
	// _clickTypeMouse chooses press or release. The handler is added once, so one click opens one
	// page, and a ClickablePlaneScript must be on the same object.
	if (_clickTypeMouse == eClickType.ClickDown)
			GetComponent<ClickablePlaneScript>().ClickedDown += ActionBtnLink;
	else if (_clickTypeMouse == eClickType.ClickUp) GetComponent<ClickablePlaneScript>().ClickedUp += ActionBtnLink;
	}
		
	void Update () 
	{
	}

	#endregion
}
