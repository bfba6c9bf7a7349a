/*
 * The yes button of a custom level's delete confirmation. On release it deletes the active
 * profile's lvl_custom_N.xml for _idSceneToDelete, at the path PlayOrEditMenuGroupScript checks,
 * then returns to the menu the confirmation came from.
 */
using System.IO;
using UnityEngine;

public class ClickAndDeleteLvlScript : MonoBehaviour
{
	#region Public Members
	public int _idSceneToDelete = 0;
	#endregion

	#region MonoBehaviour Methods

	void Start()
	{
		GetComponent<ClickablePlaneScript>().ClickedUp += ActionBtnDelete;
	}

	#endregion

	#region Target Methods

	public void ActionBtnDelete()
	{
		File.Delete(string.Format("{0}/profileDirectory_{2}/lvl_custom_{1}.xml", Application.persistentDataPath, _idSceneToDelete, WBProfileManager.Instance.ActiveProfile.ProfileId));
		MenuNavigationScript.Instance.ActivateMenu(MenuNavigationScript.Instance._currentMenu.ParentMenu);
	}

	#endregion
}
