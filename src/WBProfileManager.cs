/*
 * Keeps the four player profile slots. Each profile is saved as a readable file,
 * profileDirectory_{slot}/profile.txt under Application.persistentDataPath: the first line is the
 * name, then one line a level, "N unlocked 010" or "N locked 000", where each digit is an
 * achievement earned (1) or not (0). Profiles are loaded on first use, and CurrentProfile starts
 * from PlayerPrefs "LastProfile".
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class WBProfileManager
{
	#region Nested Types
	public class LevelStatus
	{
		public bool Unlocked = false;
		public bool[] Achievements = new bool[AchievementCount];
	}

	public class Profile
	{
		public int ProfileId = 0;
		public string ProfileName = string.Empty;
		public List<LevelStatus> OriginalLevelsStatus = new List<LevelStatus>();
	}
	#endregion

	#region Private Members
	public const int ProfileCount = 4;
	public const int LevelCount = 60;
	public const int AchievementCount = 3;

	static private WBProfileManager _instance = null;  // Singleton Instance

	private Profile[] _listOfProfiles = null;
	private int _currentProfile = 0;
	private string _loadedPath = null;  // Data folder the profiles were loaded from
	#endregion

	#region Properties
	static public WBProfileManager Instance
	{
		get {
			if (_instance == null) _instance = new WBProfileManager();
			return _instance;
		}
	}

	/// <summary>
	/// One entry a slot, null where the slot is empty.
	/// </summary>
	public Profile[] ListOfProfiles
	{
		get { Load(); return _listOfProfiles; }
	}

	public int CurrentProfile
	{
		get { Load(); return _currentProfile; }
		set { Load(); _currentProfile = value; }
	}

	public Profile ActiveProfile
	{
		get { return ListOfProfiles[CurrentProfile]; }
	}
	#endregion

	#region Public Methods

	public void CreateProfile(int slot, string name)
	{
		Load();
		Profile profile = new Profile { ProfileId = slot, ProfileName = name };
		for (int i = 0; i < LevelCount; ++i)
			profile.OriginalLevelsStatus.Add(new LevelStatus { Unlocked = (i == 0) });
		_listOfProfiles[slot] = profile;
		Save(profile);
	}

	public void DeleteProfile(int slot)
	{
		Load();
		if (Directory.Exists(GetDirectory(slot)))
			Directory.Delete(GetDirectory(slot), true);
		_listOfProfiles[slot] = null;
	}

	public string GetLang()
	{
		return "en";
	}

	#endregion

	#region Private Methods

	private static string GetDirectory(int slot)
	{
		return string.Format("{0}/profileDirectory_{1}", Application.persistentDataPath, slot);
	}

	private void Load()
	{
		if (_loadedPath == Application.persistentDataPath)
			return;

		_loadedPath = Application.persistentDataPath;
		_listOfProfiles = new Profile[ProfileCount];
		for (int slot = 0; slot < ProfileCount; ++slot)
		{
			string path = GetDirectory(slot) + "/profile.txt";
			if (!File.Exists(path))
				continue;

			string[] lines = File.ReadAllLines(path);
			Profile profile = new Profile { ProfileId = slot, ProfileName = lines[0] };
			for (int i = 0; i < LevelCount; ++i)
				profile.OriginalLevelsStatus.Add(new LevelStatus());
			foreach (string[] parts in lines.Skip(1).Select(line => line.Split(' ')).Where(parts => parts.Length == 3))
			{
				LevelStatus status = profile.OriginalLevelsStatus[int.Parse(parts[0]) - 1];
				status.Unlocked = parts[1] == "unlocked";
				for (int a = 0; a < AchievementCount && a < parts[2].Length; ++a)
					status.Achievements[a] = parts[2][a] == '1';
			}
			_listOfProfiles[slot] = profile;
		}
		_currentProfile = PlayerPrefs.GetInt("LastProfile");
	}

	private static void Save(Profile profile)
	{
		Directory.CreateDirectory(GetDirectory(profile.ProfileId));
		List<string> lines = new List<string> { profile.ProfileName };
		for (int i = 0; i < profile.OriginalLevelsStatus.Count; ++i)
		{
			LevelStatus status = profile.OriginalLevelsStatus[i];
			lines.Add(string.Format("{0} {1} {2}", i + 1, status.Unlocked ? "unlocked" : "locked", string.Concat(status.Achievements.Select(a => a ? '1' : '0'))));
		}
		File.WriteAllLines(GetDirectory(profile.ProfileId) + "/profile.txt", lines);
	}

	#endregion
}
