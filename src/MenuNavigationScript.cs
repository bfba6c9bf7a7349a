/*
 * Drives menu navigation: one menu is current, and moving to another disables the old one, waits
 * for its exit animation, then enables the new one. The back button and the Escape key both move
 * to the current menu's parent, and the back button is hidden on menus without one. Static
 * LastMenu and BackMenu names outlive a scene reload, so Start can reopen the menu that was
 * showing and reattach its parent. Other scripts reach it through Instance to open menus and to
 * use the shared confirm and quit buttons.
 */
using UnityEngine;
using System.Collections;

public class MenuNavigationScript : MonoBehaviour {
	
	#region Private Members
	
	/// <summary>
	/// Static so the value survives scene reloads; Start reopens the menu with this name.
	/// </summary>
	static private string _lastMenu = string.Empty;  // Store the last active menu name
	/// <summary>
	/// Name of a menu to set as the parent of the restored menu; Start reads it once and clears it.
	/// </summary>
	static private string _backMenu = string.Empty;  // Store the back menu name
	
	static private MenuNavigationScript _instance = null;  // Singleton Instance
	#endregion

	#region Properties
	static public string LastMenu
	{
		get {
			return _lastMenu;
		} 
		set {
			_lastMenu = value;
		}
	}
	
	static public string BackMenu
	{
		get {
			return _backMenu;
		}
		set {
			_backMenu = value;
		}
	}
	
	static public MenuNavigationScript Instance
	{
		get {
			if (_instance == null) new MenuNavigationScript();
			return _instance;
		}
		set {
			_instance = value;
		}
	}
	#endregion

	#region Public Members

	public MenuGroupScript _currentMenu = null;  // Current menu

	// Some buttons used by the script
	public ClickablePlaneScript _backButton = null;
	
	public ClickablePlaneScript _confirmYesButton = null;
	public ClickablePlaneScript _confirmNoButton = null;
	public ClickablePlaneScript _quitYesButton = null;
	public ClickablePlaneScript _quitNoButton = null;
	
	public GameObject _quitScreen = null;  // The quit game gameobject
	public GameObject _confirmScreen = null;  // The confirmation gameobject
	public float _waitSeconds = 0.8f;

	#endregion

	#region Constructor

	// Constructor
	MenuNavigationScript()
	{
		_instance = this;
	}

	#endregion

	#region MonoBehaviour Methods
	
	// Back button behavior
	public void ActionBtnBack()
	{
		// At a root menu the parent is null, and the coroutine then does nothing.
		StartCoroutine(ActivateMenuCoroutine(_currentMenu.ParentMenu));
	}

	public void Start()
	{
		MenuGroupScript backMenuComponent = null;
		ClickablePlaneScript.ClickAuthorized = true;

		_backButton.ClickedUp += ActionBtnBack;
		
		if (!PlayerPrefs.HasKey("AlreadyLaunched"))
			PlayerPrefs.SetString("AlreadyLaunched", "True");
		
		// Restoring is tried only when a menu name was recorded, for example by a menu with
		// RememberTag set.
		if (!_lastMenu.Equals(string.Empty))
		{
			GameObject lastMenu = GameObject.Find(_lastMenu);
			GameObject backMenu = GameObject.Find(_backMenu);
			
			if (lastMenu != null) { _currentMenu = lastMenu.GetComponent<MenuGroupScript>(); }
			else { _lastMenu = string.Empty; }
			
			// The back menu name is used only once and is cleared whether or not the object was
			// found.
			if (backMenu != null) { backMenuComponent = backMenu.GetComponent<MenuGroupScript>(); _backMenu = string.Empty; }
			else { _backMenu = string.Empty; }
		}
		
		if (_currentMenu != null)
		{
			// The stored back menu replaces the restored menu's own parent.
			if (backMenuComponent != null)
				_currentMenu._parentMenu = backMenuComponent;
			
			ActivateMenu(_currentMenu);
		}
	}

	public void Update()
	{
		// Go back if we press escape key
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape acts like the back button, so it is likewise ignored at a root menu.
			StartCoroutine(ActivateMenuCoroutine(_currentMenu.ParentMenu));
		}
	}
	
	#endregion

	#region Public Methods

	/// <summary>
	/// Activates the (mgs) MenuGroupScript.
	/// </summary>
	public void ActivateMenu(MenuGroupScript mgs)
	{
		StartCoroutine(ActivateMenuCoroutine(mgs));
	}

	#endregion

	#region Coroutines

	private IEnumerator ActivateMenuCoroutine(MenuGroupScript mgs)
	{
		if (mgs != null)
		{
			if (_currentMenu != null)
			{
				TextBoxScript[] textBoxes = _currentMenu.GetComponentsInChildren<TextBoxScript>();
				foreach (TextBoxScript tb in textBoxes)
					tb.CloseTextEdition();
				// Disabling the component rather than the object runs its OnDisable and exit clip.
				_currentMenu.enabled = false;
			}

			// Set before the wait, so a back press during the transition already uses the new
			// menu's parent.
			_currentMenu = mgs;
			
			// Gives the exit animation time to play (0.8 s by default) before the next menu
			// enters.
			yield return new WaitForSeconds(_waitSeconds);
			
			// Only menus with RememberTag set become the menu that is reopened after a scene
			// reload.
			if (_currentMenu.RememberTag)
				LastMenu = _currentMenu.name;
			
			if (_currentMenu._parentMenu == null) { SetActiveButton(_backButton.gameObject, false); }
			else { SetActiveButton(_backButton.gameObject, true); }

			_currentMenu.enabled = true;
			yield return true;
		}
		yield return false;
	}

	private static void SetActiveButton(GameObject elt, bool b)
	{
		if (elt.GetComponent<Renderer>() != null)
		{
			// Showing acts only when the button is hidden or still animating, so a visible button
			// is not replayed; the buttonEntrance clip runs if present, otherwise the renderer is
			// simply turned on.
			if (b && (!elt.GetComponent<Renderer>().enabled || elt.GetComponent<Animation>() != null && elt.GetComponent<Animation>().isPlaying))
			{
				if (elt.GetComponent<Animation>() != null)
				{
					if (elt.GetComponent<Animation>()["buttonEntrance"] != null)
						elt.GetComponent<Animation>().Play("buttonEntrance");
					else
					{ elt.GetComponent<Renderer>().enabled = b; elt.GetComponent<Animation>().Stop(); }
				}
				else
					elt.GetComponent<Renderer>().enabled = b;
			}
			else if (!b && (elt.GetComponent<Renderer>().enabled || elt.GetComponent<Animation>() != null && elt.GetComponent<Animation>().isPlaying))
			{
				// Hiding mirrors showing, using the buttonExit clip.
				if (elt.GetComponent<Animation>() != null)
				{
					if (elt.GetComponent<Animation>()["buttonExit"] != null)
						elt.GetComponent<Animation>().Play("buttonExit");
					else
					{ elt.GetComponent<Renderer>().enabled = b; elt.GetComponent<Animation>().Stop(); }
				}
				else
					elt.GetComponent<Renderer>().enabled = b;
			}
		}
		
		ClickablePlaneScript btn = elt.GetComponent<ClickablePlaneScript>();
		
		// The click script follows the visibility, so a hidden button cannot be clicked.
		if (btn != null)
			btn.enabled = b;
	}
	
	#endregion
}
