/*
 * Adapts the level editor button to SvcBuildRules. When present, the button stays fully active,
 * and when none, it is destroyed. When greyed, it stays visible but its click, push and hover
 * scripts are off and it shows the greyed material.
 */
using UnityEngine;

public class ModifyEditorBtnIfBuild : MonoBehaviour 
{
	#region Public Member
	public Material _matGreyed = null;
	#endregion 
	
	#region MonoBehaviour Methods

	void Start () 
	{
		if (SvcBuildRules.Instance.eIsLvlEdt == SvcBuildRules.EIsLvlEdt.Present)
		{
			gameObject.SetActiveRecursively(true);
		}
		else if (SvcBuildRules.Instance.eIsLvlEdt == SvcBuildRules.EIsLvlEdt.None)
		{
			Destroy(gameObject);
		}
		else if (SvcBuildRules.Instance.eIsLvlEdt == SvcBuildRules.EIsLvlEdt.Greyed)
		{
			// Needs ClickablePlaneScript, PushedButtonScript, HoverButtonScript and a Renderer on
			// this object.
			gameObject.GetComponent<ClickablePlaneScript>().enabled	= false;
			gameObject.GetComponent<PushedButtonScript>().enabled	= false;
			gameObject.GetComponent<HoverButtonScript>().enabled		= false;	
			gameObject.GetComponent<Renderer>().material = _matGreyed;
		}
	}		
	
	void Update () 
	{
	}

	#endregion
}
