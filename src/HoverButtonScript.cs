/*
 * Highlights a button under the mouse: while enabled, entering it shows _matHover and leaving it
 * restores the material it had.
 */
using UnityEngine;

public class HoverButtonScript : MonoBehaviour
{
	#region Private Members
	private Material _matNormal = null;
	#endregion

	#region Public Members
	public Material _matHover = null;
	#endregion

	#region MonoBehaviour Methods

	void OnMouseEnter()
	{
		if (enabled && _matHover != null)
		{
			_matNormal = GetComponent<Renderer>().material;
			GetComponent<Renderer>().material = _matHover;
		}
	}

	void OnMouseExit()
	{
		if (_matNormal != null)
		{
			GetComponent<Renderer>().material = _matNormal;
			_matNormal = null;
		}
	}

	#endregion
}
