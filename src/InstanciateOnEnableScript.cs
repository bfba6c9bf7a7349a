/*
 * Creates copies of the listed prefabs as children each time this component is enabled, and
 * destroys them when it is disabled. Creation is held back until the end of the frame.
 */
using UnityEngine;
using System.Collections;

public class InstanciateOnEnableScript : MonoBehaviour
{
	#region Private Members

	private GameObject[] _instanciatedObjects = null;

	#endregion
	
	#region Public Members
	
	public GameObject[] _toBeInstanciatedObjects = null;

	#endregion

	#region MonoBehaviour Methods

	public void OnEnable()
	{
		StopCoroutine("CreateObjects");
		// Stopping by name first leaves at most one pending run when the component is enabled
		// twice in a frame; StopCoroutine with a string only stops coroutines started with a
		// string.
		StartCoroutine("CreateObjects");
	}

	public void OnDisable()
	{
		// A run still waiting for the end of the frame would create children after the disable.
		StopCoroutine("CreateObjects");
		if (_instanciatedObjects == null)
			return;

		foreach (var obj in _instanciatedObjects)
			Destroy(obj);
	}

	#endregion

	#region Coroutine

	private IEnumerator CreateObjects()
	{
		yield return new WaitForEndOfFrame();

		// The array is refilled on each enable, so OnDisable only destroys the latest set.
		_instanciatedObjects = new GameObject[_toBeInstanciatedObjects.Length];
		int i = 0;
		foreach (var obj in _toBeInstanciatedObjects)
		{
			var go = Instantiate(obj, transform.position, transform.rotation) as GameObject;
			
			// Set parent
			go.transform.parent = transform;

			_instanciatedObjects[i] = go;
			
			++i;
		}
		
		yield return null;
	}
	#endregion
}
