/*
 * The build's rules, set in the scene: the platform whose store link the buy button opens, whether
 * the level editor button is present, removed or greyed, and the links. Other scripts reach it
 * through Instance.
 */
using UnityEngine;

public class SvcBuildRules : MonoBehaviour
{
	#region Enums
	public enum EPlatform { iOs, iOs_HD, Android, Android_HD, PC, Mac }
	public enum EIsLvlEdt { Present, None, Greyed }
	#endregion

	#region Private Members
	static private SvcBuildRules _instance = null;  // Singleton Instance
	#endregion

	#region Public Members
	public EPlatform ePlatformLnk = EPlatform.PC;
	public EIsLvlEdt eIsLvlEdt = EIsLvlEdt.Present;

	public string lnkBuyAppIOs = string.Empty;
	public string lnkBuyAppIOsHD = string.Empty;
	public string lnkBuyAppAndroid = string.Empty;
	public string lnkBuyAppAndroidHD = string.Empty;
	public string lnkBuyAppPC = string.Empty;
	public string lnkBuyAppMac = string.Empty;
	public string lnkFacebook = string.Empty;
	public string lnkTwitter = string.Empty;
	#endregion

	#region Properties
	static public SvcBuildRules Instance
	{
		get {
			if (_instance == null) new SvcBuildRules();
			return _instance;
		}
	}
	#endregion

	#region Constructor
	SvcBuildRules()
	{
		_instance = this;
	}
	#endregion
}
