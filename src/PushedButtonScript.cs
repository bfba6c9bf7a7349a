/*
 * Makes a button look pushed: while enabled, a mouse press moves it by _pushOffset and the release
 * moves it back.
 */
using UnityEngine;

public class PushedButtonScript : MonoBehaviour
{
	#region Private Members
	private bool _isPushed = false;
	#endregion

	#region Public Members
	public Vector3 _pushOffset = new Vector3(0.0f, 0.0f, 0.1f);
	#endregion

	#region MonoBehaviour Methods

	void OnMouseDown()
	{
		if (enabled && !_isPushed)
		{
			transform.position = transform.position + _pushOffset;
			_isPushed = true;
		}
	}

	void OnMouseUp()
	{
		if (_isPushed)
		{
			transform.position = transform.position - _pushOffset;
			_isPushed = false;
		}
	}

	#endregion
}
