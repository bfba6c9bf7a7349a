/*
 * An editable text box shown by the TextMesh on its own object. A click starts editing; while
 * editing, typed characters are added, Backspace removes the last one and Return ends the edit
 * and raises EditionStopped. CloseTextEdition ends an edit without raising it.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class TextBoxScript : MonoBehaviour
{
	#region Private Members
	private string _text = string.Empty;
	private bool _isEditing = false;
	#endregion

	#region Events
	public event System.Action EditionStopped;
	#endregion

	#region Properties
	public string Text
	{
		get { return _text; }
		set { _text = value; GetComponent<TextMesh>().text = value; }
	}
	#endregion

	#region MonoBehaviour Methods

	void OnMouseUpAsButton()
	{
		if (enabled && ClickablePlaneScript.ClickAuthorized)
		{
			_isEditing = true;
			GetComponent<TextMesh>().text = _text;
		}
	}

	void Update()
	{
		if (!_isEditing)
			return;

		foreach (char c in Input.inputString)
		{
			if (c == '\b')
			{
				if (_text.Length > 0)
					Text = _text.Substring(0, _text.Length - 1);
			}
			else if (c == '\n' || c == '\r')
			{
				CloseTextEdition();
				if (EditionStopped != null)
					EditionStopped();
				return;
			}
			else
				Text = _text + c;
		}
	}

	#endregion

	#region Public Methods

	public void CloseTextEdition()
	{
		_isEditing = false;
	}

	#endregion
}
