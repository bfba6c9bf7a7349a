/*
 * Shows one icon for each achievement that the active profile earned on a level, and none on an
 * edit icon. It switches renderers rather than objects, because the grid and MenuGroupScript
 * reactivate whole trees.
 */
using UnityEngine;

public class CheckAchievmentsIconsScript : MonoBehaviour
{
	#region Public Members
	public Renderer[] _achievmentsIcons = null;
	#endregion

	#region Public Methods

	public void CheckAchievmentsIcons(int levelIndex, bool isEdit)
	{
		bool[] achievements = WBProfileManager.Instance.ActiveProfile.OriginalLevelsStatus[levelIndex].Achievements;

		for (int i = 0; i < _achievmentsIcons.Length; ++i)
			_achievmentsIcons[i].enabled = !isEdit && achievements[i];
	}

	#endregion
}
