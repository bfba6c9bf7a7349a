// One test a job, then the rules the jobs rest on, run through the example's scenes and commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test reads and changes static state: EngineHost's scene lists, PlayerPrefs, Console.Out,
/// and static fields on Scenes and MenuNavigationScript. That is why the assembly attribute turns
/// off parallel runs. xUnit builds a new instance for each test, so the constructor sets that state
/// before every test and Dispose puts the console back.
/// </summary>
public class JobTests : IDisposable
{
	/// <summary>
	/// Collects everything written to the console during a test. LinksOpenOnPressOrRelease compares
	/// its text with the expected OpenURL lines.
	/// </summary>
	private readonly StringWriter _output = new StringWriter();
	/// <summary>
	/// Taken before the constructor redirects the console, so Dispose can restore the writer the
	/// runner had.
	/// </summary>
	private readonly TextWriter _console = Console.Out;

	public JobTests()
	{
		// A new, empty temporary folder for each test keeps profile files such as
		// profileDirectory_0 from one test out of the next.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		// LastMenu is static, so without this reset it would carry the previous test's last menu.
		MenuNavigationScript.LastMenu = string.Empty;
		// Default build settings. The theories below overwrite _platform or _editor before calling
		// Start.
		Scenes._platform = SvcBuildRules.EPlatform.PC;
		Scenes._editor = SvcBuildRules.EIsLvlEdt.Present;
		Scenes.Register();
		// Redirected last, so only output from the test body lands in _output.
		Console.SetOut(_output);
	}

	public void Dispose() { Console.SetOut(_console); }

	/// <summary>
	/// Passes host commands in order, in the forms the tests use: click path, type text, key
	/// KeyCode name, wait seconds and scene name.
	/// </summary>
	private static void Run(params string[] lines) { foreach (string line in lines) Host.Run(line); }

	// Saves the profiles, starts as the program does, and lets the first menu enter.
	private static void Start(params string[] names)
	{
		// The array index is the profile slot and a null entry leaves that slot empty, so
		// Start("Bob", null, "Ann") would fill slots 0 and 2.
		for (int i = 0; i < names.Length; ++i)
			if (names[i] != null) WBProfileManager.Instance.CreateProfile(i, names[i]);
		Host.Start();
		Host.Wait(1);
	}

	/// <summary>
	/// Clicks, then steps one simulated second so whatever the click starts can finish before the
	/// test looks at the result.
	/// </summary>
	private static void Open(string button) { Run("click " + button, "wait 1"); }

	/// <summary>
	/// Returns null when nothing matches, which the Null asserts rely on. In these paths Slot[1]
	/// and IconLevel(Clone)[1] pick the second of several same-named children, as the asserts on
	/// profile 1 and level 2 show.
	/// </summary>
	private static GameObject At(string path) { return Host.Find(path); }

	/// <summary>
	/// If At finds nothing, this throws a null reference, so absence is checked with At instead.
	/// </summary>
	private static string Text(string path) { return At(path).GetComponent<TextMesh>().text; }

	#region Jobs

	[Fact]
	public void MenuNavigationOpensMenusAndGoesBack()
	{
		Start("Bob");
		Assert.Equal("True", PlayerPrefs.GetString("AlreadyLaunched"));
		Assert.False(At("BackButton").GetComponent<Renderer>().enabled);
		Run("key Escape", "wait 1");
		Assert.NotNull(At("MainMenu"));

		Open("MainMenu/Levels");
		// Opening a submenu makes MainMenu unreachable through At, and the back button becomes
		// visible.
		Assert.Null(At("MainMenu"));
		Assert.NotNull(At("LevelsMenu/IconLevel(Clone)"));
		Assert.True(At("BackButton").GetComponent<Renderer>().enabled);
		Open("BackButton");
		Assert.NotNull(At("MainMenu/Levels"));
		Open("MainMenu/Custom");
		Run("key Escape", "wait 1");
		// Escape acts as the back button: it returns from Custom to the main menu, where the back
		// button's click script is off.
		Assert.NotNull(At("MainMenu/Custom"));
		Assert.False(At("BackButton").GetComponent<ClickablePlaneScript>().enabled);

		// A back button already shown and with no Animation does not stop the next menu from entering.
		GameObject back = At("BackButton");
		// Destroy only queues the component. It is removed at the end of the frame stepped by the
		// next click.
		UnityEngine.Object.Destroy(back.GetComponent<Animation>());
		Open("MainMenu/Worlds");
		Open("WorldsMenu/IconWorld(Clone)");
		Assert.True(At("WorldLevelsMenu").GetComponent<MenuGroupScript>().enabled);
	}

	[Fact]
	public void FirstProfileIsCreatedFromTypedName()
	{
		Start();
		Assert.Equal("FirstProfileScene", EngineHost.sceneName);
		// Blank input followed by Return must not create a profile, so the scene stays the same.
		// The three Backspaces then clear that input before the real name is typed.
		Run("click DummyMenu/NameBox", "type   ", "key Return", "wait 0.1");
		Assert.Equal("FirstProfileScene", EngineHost.sceneName);
		Run("click DummyMenu/NameBox", "key Backspace", "key Backspace", "key Backspace", "type Bob", "key Return", "wait 0.1");
		Assert.Equal("WBMenusScene", EngineHost.sceneName);
		Assert.Equal("Bob", WBProfileManager.Instance.ListOfProfiles[0].ProfileName);
		// Creating the first profile also records its slot, 0, as LastProfile.
		Assert.Equal(0, PlayerPrefs.GetInt("LastProfile", -1));
	}

	[Fact]
	public void ProfileSlotsShowCreateAndDelete()
	{
		Start("Bob", "Ann");
		Open("MainMenu/Profiles");
		Assert.Equal("Ann", Text("ProfilesMenu/Slots/Slot[1]/Name"));
		Assert.Equal("Empty", Text("ProfilesMenu/Slots/Slot[2]/Name"));
		Assert.True(At("ProfilesMenu/Slots/Slot[0]/Toggle").GetComponent<ToggleablePlaneScript>()._isToggled);
		// The toggled slot and the empty slot get no Delete button.
		Assert.Null(At("ProfilesMenu/Slots/Slot[0]/Delete"));
		Assert.Null(At("ProfilesMenu/Slots/Slot[2]/Delete"));

		Open("ProfilesMenu/Slots/Slot[1]/Delete");
		Open("ConfirmScreen/No");
		// Answering No keeps profile 1.
		Assert.NotNull(WBProfileManager.Instance.ListOfProfiles[1]);
		// A later confirmation on the shared yes button, from another script, deletes nothing.
		MenuNavigationScript.Instance.ActivateMenu(MenuNavigationScript.Instance._confirmScreen.GetComponent<MenuGroupScript>());
		Host.Wait(1);
		Open("ConfirmScreen/Yes");
		Assert.NotNull(WBProfileManager.Instance.ListOfProfiles[1]);
		Run("key Escape", "wait 1");
		Open("ProfilesMenu/Slots/Slot[1]/Delete");
		Open("ConfirmScreen/Yes");
		Assert.Null(WBProfileManager.Instance.ListOfProfiles[1]);
		// A confirmed delete clears the slot and removes the profile's folder, named
		// profileDirectory_ followed by the slot index.
		Assert.False(Directory.Exists(Application.persistentDataPath + "/profileDirectory_1"));

		// Typing a name into an empty slot creates the profile there and makes it the last one
		// used.
		Run("click ProfilesMenu/Slots/Slot[2]/Name", "type Cid", "key Return", "wait 1");
		Assert.Equal("Cid", WBProfileManager.Instance.ListOfProfiles[2].ProfileName);
		Assert.Equal(2, PlayerPrefs.GetInt("LastProfile"));
		Assert.Equal("Cid", Text("ProfilesMenu/Slots/Slot[2]/Name"));
	}

	[Fact]
	public void LevelGridShowsLockAchievementsAndLoads()
	{
		WBProfileManager.Instance.CreateProfile(0, "Bob");
		WBProfileManager.Profile profile = WBProfileManager.Instance.ListOfProfiles[0];
		profile.OriginalLevelsStatus[1].Unlocked = true;
		profile.OriginalLevelsStatus[1].Achievements[2] = true;
		Start();
		Open("MainMenu/Levels");
		Assert.Equal(12, At("LevelsMenu").transform.childCount);
		Assert.Equal("2", Text("LevelsMenu/IconLevel(Clone)[1]/IDText"));
		// Only Achievements[2] was set before Start, so only the third achievement renderer of the
		// second level icon is enabled.
		Assert.Equal(new[] { false, false, true }, At("LevelsMenu/IconLevel(Clone)[1]").GetComponent<CheckAchievmentsIconsScript>()._achievmentsIcons.Select(r => r.enabled));
		Assert.Equal(-2f, At("LevelsMenu/IconLevel(Clone)[1]").transform.position.x);
		Assert.NotNull(At("LevelsMenu/IconLevel(Clone)[0]/Tutorial(Clone)"));
		Assert.Null(At("LevelsMenu/IconLevel(Clone)[1]/Tutorial(Clone)"));
		Assert.Equal("3", Text("LevelsMenu/IconPlay(Clone)[0]/IDText"));
		Assert.NotNull(At("LevelsMenu/IconPlay(Clone)[1]/Tutorial(Clone)"));
		// Clicking an IconPlay icon leaves the scene unchanged, while an IconLevel icon loads
		// level_ followed by the number it shows, here level_2.
		Run("click LevelsMenu/IconPlay(Clone)[0]");
		Assert.Equal("WBMenusScene", EngineHost.sceneName);
		Run("click LevelsMenu/IconLevel(Clone)[1]");
		Assert.Equal("level_2", EngineHost.sceneName);
	}

	[Fact]
	public void GridIconRebuildsTheMenuItOpens()
	{
		Start("Bob");
		Open("MainMenu/Worlds");
		Open("WorldsMenu/IconWorld(Clone)[2]");
		// The third world icon, index 2, gives the menu Parameter 3, and the rebuilt grid starts
		// at level 3.
		Assert.Equal(3, At("WorldLevelsMenu").GetComponent<MenuGroupScript>().Parameter);
		Assert.Equal(8, At("WorldLevelsMenu").transform.childCount);
		Assert.Equal("3", Text("WorldLevelsMenu/IconPlay(Clone)[0]/IDText"));

		// A grid with no alternate prefab still marks the achievements of its icons.
		Open("BackButton");
		// With _alternateIcon cleared, the next rebuild still makes 8 children, and the first is
		// an IconLevel showing 2.
		GameObject.Find("WorldLevelsMenu").GetComponent<GenerateLevelIconsScript>()._alternateIcon = null;
		Open("WorldsMenu/IconWorld(Clone)[1]");
		Assert.Equal(8, At("WorldLevelsMenu").transform.childCount);
		Assert.Equal("2", Text("WorldLevelsMenu/IconLevel(Clone)[0]/IDText"));
	}

	[Fact]
	public void CustomLevelPlaysEditsAndDeletes()
	{
		Start("Bob");
		string file = Application.persistentDataPath + "/profileDirectory_0/lvl_custom_2.xml";
		File.WriteAllText(file, "<level/>");
		Run("scene WBMenusScene", "wait 1");
		Open("MainMenu/Custom");
		Assert.Equal("1", Text("CustomMenu/IconEdit(Clone)[0]/IDText"));
		// The number in the file name, lvl_custom_2.xml, is what the custom icon shows.
		Assert.Equal("2", Text("CustomMenu/IconCustom(Clone)/IDText"));
		Open("CustomMenu/IconCustom(Clone)");
		Assert.True(At("PlayOrEditMenu/Play").GetComponent<ClickablePlaneScript>().enabled);
		Open("PlayOrEditMenu/Trash");
		Open("DeleteConfirm/Yes");
		Assert.False(File.Exists(file));
		// After deleting, the trash button is gone, Play is greyed and does nothing, and Edit
		// still loads custom_2.
		Assert.Null(At("PlayOrEditMenu/Trash"));
		Assert.Equal("PlayGreyed", At("PlayOrEditMenu/Play").GetComponent<Renderer>().material.name);
		Run("click PlayOrEditMenu/Play");
		Assert.Equal("WBMenusScene", EngineHost.sceneName);
		Run("click PlayOrEditMenu/Edit");
		Assert.Equal("custom_2", EngineHost.sceneName);
	}

	[Theory]
	[InlineData(SvcBuildRules.EPlatform.iOs, "ios")]
	[InlineData(SvcBuildRules.EPlatform.iOs_HD, "ios-hd")]
	[InlineData(SvcBuildRules.EPlatform.Android, "android")]
	[InlineData(SvcBuildRules.EPlatform.Android_HD, "android-hd")]
	[InlineData(SvcBuildRules.EPlatform.PC, "pc")]
	[InlineData(SvcBuildRules.EPlatform.Mac, "mac")]
	public void LinksOpenOnPressOrRelease(SvcBuildRules.EPlatform platform, string store)
	{
		Scenes._platform = platform;
		Start("Bob");
		foreach (string button in new[] { "Buy", "Facebook", "Twitter" })
			EngineHost.SendMouse(At("MainMenu/" + button), "OnMouseDown");
		Assert.Equal("OpenURL https://example.com/facebook\n", _output.ToString());
		Run("click MainMenu/Buy", "click MainMenu/Twitter");
		Assert.EndsWith("OpenURL https://example.com/buy/" + store + "\nOpenURL https://example.com/twitter\n", _output.ToString());
	}

	[Theory]
	[InlineData(SvcBuildRules.EIsLvlEdt.Present, "Editor", "LevelEditor")]
	[InlineData(SvcBuildRules.EIsLvlEdt.Greyed, "EditorGreyed", "WBMenusScene")]
	[InlineData(SvcBuildRules.EIsLvlEdt.None, null, "WBMenusScene")]
	public void EditorButtonFollowsBuildRules(SvcBuildRules.EIsLvlEdt rule, string material, string scene)
	{
		Scenes._editor = rule;
		Start("Bob");
		GameObject editor = At("MainMenu/Editor");
		// With None the button does not exist, so both sides are null; otherwise its material name
		// follows the rule.
		Assert.Equal(material, editor == null ? null : editor.GetComponent<Renderer>().material.name);
		Run("click MainMenu/Editor");
		if (editor != null)
			Assert.Equal(rule == SvcBuildRules.EIsLvlEdt.Greyed, editor.transform.position.z == 0f && editor.GetComponent<Renderer>().material.name == material && !editor.GetComponent<HoverButtonScript>().enabled);
		Assert.Equal(scene, EngineHost.sceneName);
	}

	[Fact]
	public void ObjectsMadeOnEnableAreOneSet()
	{
		Start("Bob");
		Open("MainMenu/Profiles");
		GameObject focus = At("ProfilesMenu/Slots/Slot[1]/Focus");
		Assert.Equal(1, focus.transform.childCount);
		// Deactivating Focus makes it lose the child made on enable by the end of the next frame.
		focus.SetActive(false);
		Host.Wait(0.05f);
		Assert.Equal(0, focus.transform.childCount);
		// A second SetActive(false) changes nothing, because EngineHost.Refresh returns when the
		// live state is unchanged. The enable toggles then run OnDisable and OnEnable again, and
		// still only one child may remain.
		focus.SetActive(false);
		focus.SetActive(true);
		focus.GetComponent<InstanciateOnEnableScript>().enabled = false;
		focus.GetComponent<InstanciateOnEnableScript>().enabled = true;
		Host.Wait(0.05f);
		Assert.Equal(1, focus.transform.childCount);
	}

	#endregion

	#region Rules

	[Fact]
	public void ProfileRulesKeepTheActiveOne()
	{
		Start("Bob", "Ann");
		Open("MainMenu/Profiles");
		MenuProfileHandlingScript handler = At("ProfilesMenu/Slots").GetComponent<MenuProfileHandlingScript>();
		handler.ToDeleteProfile = 0;
		// DeleteProfile called directly on slot 0, the toggled slot, leaves its profile in place.
		handler.DeleteProfile();
		Assert.NotNull(WBProfileManager.Instance.ListOfProfiles[0]);

		// A blank name in an empty slot creates no profile, and the label stays Empty.
		Run("click ProfilesMenu/Slots/Slot[2]/Name", "type  ", "key Return");
		Assert.Null(WBProfileManager.Instance.ListOfProfiles[2]);
		Assert.Equal("Empty", Text("ProfilesMenu/Slots/Slot[2]/Name"));

		GameObject toggle = At("ProfilesMenu/Slots/Slot[0]/Toggle");
		// Toggling the active slot's own toggle does not hide it. Choosing slot 1 does, and makes
		// profile 1 the last one used.
		toggle.GetComponent<ToggleablePlaneScript>().Toggle();
		Host.Wait(0.1f);
		Assert.True(toggle.activeInHierarchy);
		Run("click ProfilesMenu/Slots/Slot[1]/Toggle", "wait 1");
		Assert.False(toggle.activeInHierarchy);
		Assert.Equal(1, PlayerPrefs.GetInt("LastProfile"));
		Assert.True(At("ProfilesMenu/Slots/Slot[1]/Toggle").GetComponent<ToggleablePlaneScript>()._isToggled);
	}

	#endregion
}
