/*
 * Loads the scene named _sceneID when the ClickablePlaneScript on the same object is released, so
 * a disabled clickable loads nothing.
 */
using UnityEngine;

public class ClickAndLoadSceneScript : MonoBehaviour
{
	#region Public Members
	public string _sceneID = null;
	#endregion

	#region MonoBehaviour Methods

	void Start()
	{
		GetComponent<ClickablePlaneScript>().ClickedUp += () => Application.LoadLevel(_sceneID);
	}

	#endregion
}
