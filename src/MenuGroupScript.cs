/*
 * Base for a menu screen that MenuNavigationScript shows and hides by toggling this component's
 * enabled flag rather than the object's. Enabling activates every child and plays the enter clip;
 * disabling plays the exit clip. It holds the parent menu that back navigation returns to, a
 * RememberTag flag for restoring the menu after a scene reload, and a Parameter that callers set
 * before the menu is shown.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class MenuGroupScript : MonoBehaviour
{
	#region Private Members

	/// <summary>
	/// When true, MenuNavigationScript records this menu's name as LastMenu when it is shown.
	/// </summary>
	public bool _rememberTag = false;
	public MenuGroupScript _parentMenu = null;		// Reference to the parent menu

	protected Vector3 _cameraOriginalPosition = Vector3.zero;
	protected Bounds _cameraBounds = new Bounds(Vector3.zero, new Vector3(0.01f, 0.01f, 0.01f));
	
	#endregion

	#region Public Members

	public bool RememberTag // Accessor to remember tag
	{ get { return _rememberTag; } set	{ _rememberTag = value; } }
	public MenuGroupScript ParentMenu  // Accessor to parent menu
	{ get { return _parentMenu; } set { _parentMenu = value; } }

	public Vector3 CameraOriginalPosition
	{ get { return _cameraOriginalPosition; } set { _cameraOriginalPosition = value; } }
	public Bounds CameraBounds
	{ get { return _cameraBounds; } set { _cameraBounds = value; } }

	#endregion
    
    #region MonoBehaviour Methods
    
	// We assume the button "back" is always present.
	// Also, we assume this object has an animation attached with 2 animations, MenuGroupEnterScreen and MenuGroupExitScreen.
	public void OnEnable()
	{
		// Active every children of the menu gameobject.
		// Can't active the main gameobject. Or you will bypass the disable / enable methods if done in the Editor.
		for (int i = 0; i < gameObject.transform.childCount; ++i)
			gameObject.transform.GetChild(i).gameObject.SetActiveRecursively(true);
		
		// Uses the legacy animation shortcut; RequireComponent guarantees the Animation component,
		// which must hold a clip with this name.
		animation.Play("MenuGroupEnterScreen");
	}
	
	public void OnDisable()
	{
		// Because navigation disables only this component, the object stays active and this exit
		// clip can still play.
		animation.Play("MenuGroupExitScreen");
	}

	#endregion

	#region Protected Methods
	
	// Disable our Menu (when ActivateMenu is called)
	protected void DesactivateRecursively()
	{
		// Desactivate every children of the menu gameobject.
		// Can't desactivate the main gameobject. Or you will bypass the disable / enable methods if done in the Editor.
		for (int i = 0; i < gameObject.transform.childCount; ++i)
			gameObject.transform.GetChild(i).gameObject.SetActiveRecursively(false);
		
		// Closes any text box still being edited, including those just deactivated above, so it
		// does not keep taking input once the menu is shown again.
		TextBoxScript[] TextBoxes = GetComponentsInChildren<TextBoxScript>(true);
		
		foreach (TextBoxScript go in TextBoxes)
			go.CloseTextEdition();
	}
	#endregion
    
	#region Properties

	/// <summary>
	/// A free-form value passed into the menu before it is shown, such as a level number from a
	/// grid icon; subclasses override it to react.
	/// </summary>
	public virtual System.Object Parameter 
	{
		get;
		set;
	}

	#endregion
}
