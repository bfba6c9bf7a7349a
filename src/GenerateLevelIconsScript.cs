/*
 * Lays out a grid of level icons as children of this object and wires each icon to a scene or to
 * another menu. GenerateEditIconsScene computes each slot's position and gets the icon from
 * GenerateEditLevelIconAtPos. That method picks the normal or alternate prefab and adds a tutorial
 * marker where needed. Icons that open another menu get a click handler that rebuilds that menu's
 * own grid from the clicked level onward and passes it the level number as its Parameter. The
 * created icons are kept so DestroyGeneratedObjects can clear the grid before a rebuild.
 */
using UnityEngine;
using System.IO;
using System.Linq;

public class GenerateLevelIconsScript : MonoBehaviour
{
	#region Private Members
	
	/// <summary>
	/// Icons from the last GenerateEditIconsScene call, indexed by grid position; null until the
	/// first build.
	/// </summary>
	private GameObject[] _generatedIcons = null;

	#endregion

	#region Public Members

	public int _iconNumbers = 12;
	public float _minWidth = -6.0f;
	public float _maxWidth = 6.0f;
	public int _numIconPerLine = 4;
	public float _startHeight = 3.0f;
	public float _heightPadding = 3.0f;
	
	public System.Predicate<int> _alternateIconPredicate = null;

	/// <summary>
	/// When true, icons are created inactive and must be activated later, for example by
	/// MenuGroupScript.OnEnable if they sit under a menu.
	/// </summary>
	public bool _desactivated = true;
	
	public GameObject _editIcon = null;
	public GameObject _alternateIcon = null;
	public GameObject _tutorialIcon = null;

	/// <summary>
	/// Scene id or menu object name; if it holds {0}, it is formatted with each icon's level
	/// number, otherwise every icon gets the same string.
	/// </summary>
	public string _levelFormat = null;
	/// <summary>
	/// Level number of the first icon; the icon at index i gets number i + this value.
	/// </summary>
	public int _levelFormatStartID = 0;
	
	public int[] _tutorialLvlsNumber = new int[] { 1, 16, 25, 37, 4, 49, 8 };
	
	#endregion
	
	#region MonoBehaviour Methods
	
	private void Start() 
	{
		// A grid without an edit prefab is not built here; it is only built when
		// GenerateEditIconsScene is called, such as from another grid's click handler.
		if (_editIcon != null)		
			GenerateEditIconsScene();
	}

	#endregion
	
	#region Public Methods

	public void GenerateEditIconsScene()
	{
		// Iterate into our scenes 
		_generatedIcons = new GameObject[_iconNumbers];
		// Column spacing spreads each row evenly from _minWidth to _maxWidth; with the defaults,
		// (6 - -6) / (4 - 1) = 4. This expects at least two icons per line.
		float padding = ((_maxWidth - _minWidth) / (_numIconPerLine - 1f));
		
		for (int i = 0; i < _iconNumbers; ++i) 
		{
			// Determine its position
			Vector3 position = new Vector3();
		
			// The column is i modulo the icons per line, measured from the left edge; with the
			// defaults, i = 5 is column 1, so x = -6 + 4 = -2 relative to this object.
			position.x = (((i % _numIconPerLine) * padding) + _minWidth) + transform.position.x;
			// Integer division gives the row, and each row sits _heightPadding lower; with the
			// defaults, i = 5 is row 1, so y = 3 - 3 = 0.
			position.y = -(i / _numIconPerLine) * _heightPadding + _startHeight + transform.position.y;
			position.z = 0.0f;

            GameObject go = GenerateEditLevelIconAtPos(position, i + _levelFormatStartID);

			ClickAndLoadSceneScript loadScript = go.GetComponent<ClickAndLoadSceneScript>();

			if (loadScript != null) 
			{
				if (_levelFormat.Contains("{0}"))
					loadScript._sceneID = string.Format(_levelFormat, i + _levelFormatStartID);
				else
					loadScript._sceneID = _levelFormat;
			}
			
			ClickAndChangeMenuScript clickChangeMenu = go.GetComponent<ClickAndChangeMenuScript>();
			
			if (clickChangeMenu != null) 
			{
				if (_levelFormat.Contains("{0}"))
					clickChangeMenu._nextMenu = GameObject.Find(string.Format(_levelFormat, i + _levelFormatStartID)).GetComponent<MenuGroupScript>();
				else
					clickChangeMenu._nextMenu = GameObject.Find(_levelFormat).GetComponent<MenuGroupScript>();
				
				if (clickChangeMenu._nextMenu != null) 
				{
					// Copies the loop index so each handler keeps its own value; the for variable
					// itself is shared by all the closures.
					int val = i;
					clickChangeMenu.GetComponent<ClickablePlaneScript>().ClickedUp += () => 
					{
						GenerateLevelIconsScript genIconScript = clickChangeMenu._nextMenu.GetComponent<GenerateLevelIconsScript>();
						
                        if (genIconScript != null)
                        {
                            // _levelFormatStartID is read when the click happens, not when the
                            // handler is made; with a start of 1, the icon at index 2 makes the
                            // target grid start at level 3.
                            genIconScript._levelFormatStartID = val + _levelFormatStartID;
                            // The target's old icons are destroyed before the rebuild so two sets
                            // do not stack up.
                            genIconScript.DestroyGeneratedObjects();
                            genIconScript.GenerateEditIconsScene();
                        }

						// The same level number reaches the target menu, where
						// PlayOrEditMenuGroupScript's setter uses it to pick the level.
						clickChangeMenu._nextMenu.Parameter = (val + _levelFormatStartID);
					};
				}
			}
			
			_generatedIcons[i] = go;
		}
	}
	
	public void DestroyGeneratedObjects()
	{		
		if (_generatedIcons == null)
			return;

		// Tutorial markers are children of their icons, so they are destroyed along with them.
		foreach (var o in _generatedIcons)
			Destroy(o);
	}
	
	private string GetPathToFile(int id)
	{
		// Uses the same path format as PlayOrEditMenuGroupScript: {1} is the level number and {2}
		// the active profile id, so each profile has its own custom level files.
		return string.Format("{0}/profileDirectory_{2}/lvl_custom_{1}.xml", Application.persistentDataPath, id, WBProfileManager.Instance.ActiveProfile.ProfileId);
	}

	public GameObject GenerateEditLevelIconAtPos(Vector3 pos, int id)
	{
		GameObject go = null;
		string path = GetPathToFile(id);
		
		// Because && binds tighter than ||, the alternate prefab is used when it exists and either
		// it is a Play icon whose level is locked in the active profile, or it is an Edit icon
		// whose custom file is missing. The status list is indexed from 0, so level 1 reads entry
		// 0.
		if (_alternateIcon != null && (_alternateIcon.name.Contains("Play") && !WBProfileManager.Instance.ActiveProfile.OriginalLevelsStatus[id - 1].Unlocked || _alternateIcon.name.Contains("Edit") && !File.Exists(path)))
            go = Instantiate(_alternateIcon, pos, Quaternion.identity) as GameObject;
        else
			go = Instantiate(_editIcon, pos, Quaternion.identity) as GameObject;

		if (_tutorialLvlsNumber.Contains(id))
		{
            // The tutorial marker sits slightly above and in front of the icon and is parented to
            // it, so it moves and is destroyed with it.
            GameObject iconTuto = Instantiate(_tutorialIcon, pos + new Vector3(0.0f, 0.074f, -0.075f), Quaternion.identity) as GameObject;
            iconTuto.transform.parent = go.transform;
        }
		
		CheckAchievmentsIconsScript checkIconScript = go.GetComponent<CheckAchievmentsIconsScript>();
		if (checkIconScript != null)
			checkIconScript.CheckAchievmentsIcons(id - 1, _alternateIcon != null && _alternateIcon.name.Contains("Edit"));
		
		go.transform.parent = gameObject.transform;
		
		Transform textMeshChild = go.transform.FindChild("IDText");
		if (textMeshChild != null)
			textMeshChild.GetComponent<TextMesh>().text = string.Format("{0}", id);
		
		// With _desactivated at its default of true, each icon starts inactive.
		go.SetActiveRecursively(!_desactivated);
		
		return go;
	}
	#endregion
}
