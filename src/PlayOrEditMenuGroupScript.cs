/*
 * A menu for one custom level slot. Parameter stores the level number and points the play and edit
 * buttons at the matching scene id. After each enable, the next Update checks whether the
 * profile's file for that level exists. It enables play and shows the trash button if so, and
 * greys play and hides trash if not. Pressing trash on an existing level hands its number to the
 * delete confirmation's yes button and opens the confirm screen.
 */
using System;
using System.IO;
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class PlayOrEditMenuGroupScript : MenuGroupScript
{
	#region Private Member
	[SerializeField] private MenuGroupScript	_confirmScreen = null;
	[SerializeField] private ClickAndDeleteLvlScript _btnYesDelete = null;
	[SerializeField] private GameObject _trash = null;
	
	private ClickablePlaneScript _trashButton = null;
	
	private int	_sceneID = 0;
	/// <summary>
	/// Set on each enable so the next Update refreshes the play and trash buttons once.
	/// </summary>
	private bool mustActivateTrash = false;
	#endregion
	
	#region Public Members

	public ClickAndLoadSceneScript _playButton = null;
	public ClickAndLoadSceneScript _editButton = null;
	
	// material of the play greyed
	public Material matPlayGrey = null;	
	public Material matPlayDefl = null;
	#endregion
	
	#region MonoBehaviour Methods

    public void Awake()
    {
    }

	public void Start()
	{
		_trashButton = _trash.GetComponent<ClickablePlaneScript>();
		_trashButton.ClickedDown += ActionBtnTrash;
	}
	
	public void Update()
	{
		// The check is deferred to Update so that a _sceneID set through Parameter after OnEnable
		// in the same frame is the one checked.
		if (mustActivateTrash)
		{
			if (!File.Exists(GetPathToFile(_sceneID)))
			{
				ActivatePlayNTrashBtn(false);
			}
			else
			{
				ActivatePlayNTrashBtn(true);
			}
			mustActivateTrash = false;
		}
	}

	public void OnEnable()
	{
		// Unity calls only this OnEnable, so the base one must be called to activate the children
		// and play the enter clip.
		base.OnEnable();
		mustActivateTrash = true;
	}
	#endregion
	
	#region Private Methods
	private string GetPathToFile(int id)
	{
		return string.Format("{0}/profileDirectory_{2}/lvl_custom_{1}.xml", Application.persistentDataPath, id, WBProfileManager.Instance.ActiveProfile.ProfileId);
	}
	#endregion

	#region Target Methods

	public void ActionBtnTrash()
	{
		// Only an existing file can be deleted, and the yes button learns which level before the
		// confirm screen opens.
		if (File.Exists(GetPathToFile(_sceneID)))
		{
			_btnYesDelete._idSceneToDelete = _sceneID;
			MenuNavigationScript.Instance.ActivateMenu(_confirmScreen);
		}
	}

	public void ActivatePlayNTrashBtn(bool isActive)
	{
		if (isActive == true)
		{
			_playButton.GetComponent<ClickablePlaneScript>().enabled	= true;
			_playButton.GetComponent<Renderer>().material			= matPlayDefl;
			_trash.active = true;
		}
		else
		{
			_playButton.GetComponent<ClickablePlaneScript>().enabled	= false;
			_playButton.GetComponent<Renderer>().material			= matPlayGrey;
			_trash.active = false;
		}
		
	}

	public override object Parameter
	{
		get
		{
			return base.Parameter;
		}
		set
		{
			// The value must be a boxed int or the cast throws; 3 sets scene id custom_3 and the
			// file checked becomes lvl_custom_3.xml.
			_sceneID		= (int)value;
			_playButton._sceneID = String.Format("custom_{0}", _sceneID);
			_editButton._sceneID = String.Format("custom_{0}", _sceneID);
			base.Parameter = value;
		}
	}
	#endregion
}
