/*
 * Draws the eye to an empty slot: while enabled, its renderer blinks every half second.
 */
using UnityEngine;
using System.Collections;

public class FocusableScript : MonoBehaviour
{
	#region Public Members
	public float _blinkSeconds = 0.5f;
	#endregion

	#region MonoBehaviour Methods

	void OnEnable()
	{
		StartCoroutine("Blink");
	}

	void OnDisable()
	{
		StopCoroutine("Blink");
		if (GetComponent<Renderer>() != null)
			GetComponent<Renderer>().enabled = true;
	}

	#endregion

	#region Coroutines

	private IEnumerator Blink()
	{
		while (GetComponent<Renderer>() != null)
		{
			yield return new WaitForSeconds(_blinkSeconds);
			GetComponent<Renderer>().enabled = !GetComponent<Renderer>().enabled;
		}
	}

	#endregion
}
