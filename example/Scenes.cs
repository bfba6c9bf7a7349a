// Builds the two scenes from the project's real classes, the way the Unity scenes hold them:
// menus start off screen with their children inactive, and a grid builds its icons at load. Links
// are placeholder URLs.
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Holds the build options that Program sets from the command line, and the two scene builders that
/// Register hands to EngineHost; each builder creates its objects at load, and objects made with no
/// parent become the roots that Host searches.
/// </summary>
public static class Scenes
{
	#region Public Members
	/// <summary>
	/// Read only inside BuildMenusScene, so a value set by Program before Host.Start is the one
	/// copied into SvcBuildRules, and each later load of WBMenusScene copies whatever is in force
	/// then.
	/// </summary>
	public static SvcBuildRules.EPlatform _platform = SvcBuildRules.EPlatform.PC;
	public static SvcBuildRules.EIsLvlEdt _editor = SvcBuildRules.EIsLvlEdt.Present;
	#endregion

	#region Public Methods

	public static void Register()
	{
		// Must run before Host.Start, which loads one of these two names.
		EngineHost.RegisterScene("FirstProfileScene", BuildFirstProfileScene);
		EngineHost.RegisterScene("WBMenusScene", BuildMenusScene);
	}

	#endregion

	#region Scenes

	private static void BuildFirstProfileScene()
	{
		// The dummy menu is also Navigation's first menu and the parent of the name box; while it
		// stays disabled, Host treats it and the box as off screen.
		MenuGroupScript dummy = Menu<MenuGroupScript>("DummyMenu", null);
		MenuProfileCreateFirstProfileScript first = Make("FirstProfile", null).AddComponent<MenuProfileCreateFirstProfileScript>();
		first._dummyMenu = dummy;
		first._profileNameTextBox = Child("NameBox", dummy).AddComponent<TextBoxScript>();
		Navigation(dummy);
	}

	private static void BuildMenusScene()
	{
		SvcBuildRules rules = Make("BuildRules", null).AddComponent<SvcBuildRules>();
		rules.ePlatformLnk = _platform;
		rules.eIsLvlEdt = _editor;
		rules.lnkBuyAppIOs = "https://example.com/buy/ios";
		rules.lnkBuyAppIOsHD = "https://example.com/buy/ios-hd";
		rules.lnkBuyAppAndroid = "https://example.com/buy/android";
		rules.lnkBuyAppAndroidHD = "https://example.com/buy/android-hd";
		rules.lnkBuyAppPC = "https://example.com/buy/pc";
		rules.lnkBuyAppMac = "https://example.com/buy/mac";
		rules.lnkFacebook = "https://example.com/facebook";
		rules.lnkTwitter = "https://example.com/twitter";

		// The second argument becomes _parentMenu, making a tree under MainMenu: WorldLevelsMenu
		// sits under WorldsMenu, DeleteConfirm under PlayOrEditMenu, ConfirmScreen under
		// ProfilesMenu, and the rest directly under MainMenu.
		MenuGroupScript main = Menu<MenuGroupScript>("MainMenu", null);
		MenuGroupScript profiles = Menu<MenuGroupScript>("ProfilesMenu", main);
		profiles.RememberTag = true;
		MenuGroupScript levels = Menu<MenuGroupScript>("LevelsMenu", main);
		MenuGroupScript worlds = Menu<MenuGroupScript>("WorldsMenu", main);
		MenuGroupScript worldLevels = Menu<MenuGroupScript>("WorldLevelsMenu", worlds);
		MenuGroupScript custom = Menu<MenuGroupScript>("CustomMenu", main);
		PlayOrEditMenuGroupScript playOrEdit = Menu<PlayOrEditMenuGroupScript>("PlayOrEditMenu", custom);
		MenuGroupScript deleteConfirm = Menu<MenuGroupScript>("DeleteConfirm", playOrEdit);
		MenuGroupScript confirm = Menu<MenuGroupScript>("ConfirmScreen", profiles);
		MenuGroupScript quit = Menu<MenuGroupScript>("QuitScreen", main);

		// Navigation starts on MainMenu; the confirm and quit screens are menus of their own, so
		// their Yes and No buttons stay off screen until those menus are enabled.
		MenuNavigationScript navigation = Navigation(main);
		navigation._confirmScreen = confirm.gameObject;
		navigation._confirmYesButton = Button("Yes", confirm);
		navigation._confirmNoButton = Button("No", confirm);
		navigation._quitScreen = quit.gameObject;
		navigation._quitYesButton = Button("Yes", quit);
		navigation._quitNoButton = Button("No", quit);

		foreach (MenuGroupScript menu in new[] { profiles, levels, worlds, custom })
			Button(menu.name.Replace("Menu", string.Empty), main).gameObject.AddComponent<ClickAndChangeMenuScript>()._nextMenu = menu;
		Button("Buy", main).gameObject.AddComponent<LinkBuy>();
		// Set reaches the field by reflection and turns the string "ClickDown" into the value of
		// the field's enum type.
		Set(Button("Facebook", main).gameObject.AddComponent<LinkFacebook>(), "_clickTypeMouse", "ClickDown");
		Button("Twitter", main).gameObject.AddComponent<LinkTwitter>();

		// The editor button stacks four behaviours on one object: a press offset, a hover
		// material, a scene load on release, and the greyed material handed to
		// ModifyEditorBtnIfBuild.
		GameObject editor = Button("Editor", main).gameObject;
		editor.AddComponent<PushedButtonScript>();
		editor.AddComponent<HoverButtonScript>()._matHover = new Material("EditorHover");
		editor.AddComponent<ClickAndLoadSceneScript>()._sceneID = "LevelEditor";
		editor.AddComponent<ModifyEditorBtnIfBuild>()._matGreyed = new Material("EditorGreyed");

		// The profile slots; each focus object makes sparkles while it is enabled.
		GameObject sparkle = EngineHost.Prefab(Shape("Sparkle", null));
		// The four arrays are sized by ProfileCount, and index i of each holds a part of slot i.
		MenuProfileHandlingScript handler = Child("Slots", profiles).AddComponent<MenuProfileHandlingScript>();
		handler._profilesToggles = new ToggleablePlaneScript[WBProfileManager.ProfileCount];
		handler._profilesTextBoxes = new TextBoxScript[WBProfileManager.ProfileCount];
		handler._deleteProfilesButtons = new ClickablePlaneScript[WBProfileManager.ProfileCount];
		handler._profilesFocus = new FocusableScript[WBProfileManager.ProfileCount];
		for (int i = 0; i < WBProfileManager.ProfileCount; ++i)
		{
			// Every slot shares the name Slot, so Host labels them Slot[0] to Slot[3]; they are
			// active themselves but stay inactive in the hierarchy until Slots is activated.
			GameObject slot = Make("Slot", handler.gameObject);
			handler._profilesToggles[i] = Shape("Toggle", slot).AddComponent<ToggleablePlaneScript>();
			handler._profilesTextBoxes[i] = Make("Name", slot).AddComponent<TextBoxScript>();
			handler._deleteProfilesButtons[i] = Shape("Delete", slot).AddComponent<ClickablePlaneScript>();
			handler._profilesFocus[i] = Shape("Focus", slot).AddComponent<FocusableScript>();
			// All focus objects share one sparkle prefab.
			handler._profilesFocus[i].gameObject.AddComponent<InstanciateOnEnableScript>()._toBeInstanciatedObjects = new[] { sparkle };
		}

		// The grids: levels, worlds that open a grid of their own, and custom levels.
		GameObject tutorial = EngineHost.Prefab(Shape("Tutorial", null));
		// The icon's Achievement children, one per AchievementCount (three), share a name, so Host
		// labels them Achievement[0] to Achievement[2]; renderer i shows achievement i of the
		// level.
		GameObject iconLevel = Icon("IconLevel", typeof(ClickablePlaneScript), typeof(ClickAndLoadSceneScript), typeof(CheckAchievmentsIconsScript));
		CheckAchievmentsIconsScript check = iconLevel.GetComponent<CheckAchievmentsIconsScript>();
		check._achievmentsIcons = new Renderer[WBProfileManager.AchievementCount];
		for (int i = 0; i < check._achievmentsIcons.Length; ++i)
			check._achievmentsIcons[i] = Shape("Achievement", iconLevel).GetComponent<Renderer>();
		GameObject iconPlay = Icon("IconPlay");
		// The level menu gets 12 icons and each world's level menu 8, both named by level_{0},
		// with IconPlay as the alternate icon.
		Grid(levels, "level_{0}", 12, iconLevel, iconPlay, tutorial);
		Grid(worldLevels, "level_{0}", 8, iconLevel, iconPlay, tutorial);
		// Only the world and custom grids get an empty _tutorialLvlsNumber; their format is a menu
		// name rather than a level name.
		Grid(worlds, "WorldLevelsMenu", 4, Icon("IconWorld", typeof(ClickablePlaneScript), typeof(ClickAndChangeMenuScript)), null, tutorial)._tutorialLvlsNumber = new int[0];
		Grid(custom, "PlayOrEditMenu", 8, Icon("IconCustom", typeof(ClickablePlaneScript), typeof(ClickAndChangeMenuScript)),
			Icon("IconEdit", typeof(ClickablePlaneScript), typeof(ClickAndChangeMenuScript)), tutorial)._tutorialLvlsNumber = new int[0];

		playOrEdit._playButton = Button("Play", playOrEdit).gameObject.AddComponent<ClickAndLoadSceneScript>();
		playOrEdit._editButton = Button("Edit", playOrEdit).gameObject.AddComponent<ClickAndLoadSceneScript>();
		// Reads the material Button gave the Play button, so it must come after that button is
		// made.
		playOrEdit.matPlayDefl = playOrEdit._playButton.GetComponent<Renderer>().material;
		playOrEdit.matPlayGrey = new Material("PlayGreyed");
		Set(playOrEdit, "_trash", Button("Trash", playOrEdit).gameObject);
		// _confirmScreen receives the MenuGroupScript itself, not its GameObject; the value given
		// to Set must match the field's type or SetValue throws.
		Set(playOrEdit, "_confirmScreen", deleteConfirm);
		Set(playOrEdit, "_btnYesDelete", Button("Yes", deleteConfirm).gameObject.AddComponent<ClickAndDeleteLvlScript>());
		// No goes straight back to PlayOrEditMenu, while Yes goes through ClickAndDeleteLvlScript,
		// which returns to the current menu's parent.
		Button("No", deleteConfirm).gameObject.AddComponent<ClickAndChangeMenuScript>()._nextMenu = playOrEdit;
	}

	#endregion

	#region Private Methods

	/// <summary>
	/// Parenting happens before the components are added, in the order given; with a null parent
	/// the object is left without one.
	/// </summary>
	private static GameObject Make(string name, GameObject parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		foreach (Type type in components)
			go.AddComponent(type);
		return go;
	}

	// A visible object, with a material of its own name.
	private static GameObject Shape(string name, GameObject parent, params Type[] components)
	{
		GameObject go = Make(name, parent, components);
		go.AddComponent<Renderer>().material = new Material(name);
		return go;
	}

	// A menu starts disabled, off screen; RequireComponent adds its Animation.
	private static T Menu<T>(string name, MenuGroupScript parentMenu) where T : MenuGroupScript
	{
		// Both clips last 0.5 s, ten Host frames of 0.05 s, so the command wait 0.5 covers one
		// enter or exit.
		T menu = Make(name, null).AddComponent<T>();
		menu.animation.AddClip("MenuGroupEnterScreen", 0.5f);
		menu.animation.AddClip("MenuGroupExitScreen", 0.5f);
		menu._parentMenu = parentMenu;
		// A disabled menu is off screen for Host together with everything under it, even while the
		// object is active.
		menu.enabled = false;
		return menu;
	}

	// A child of a menu, inactive until the menu is shown.
	private static GameObject Child(string name, MenuGroupScript menu)
	{
		GameObject go = Make(name, menu.gameObject);
		// Only this object is made inactive; its own children stay active themselves and follow
		// it.
		go.SetActive(false);
		return go;
	}

	private static ClickablePlaneScript Button(string name, MenuGroupScript menu)
	{
		GameObject go = Child(name, menu);
		go.AddComponent<Renderer>().material = new Material(name);
		// The button raises its events only while enabled and while
		// ClickablePlaneScript.ClickAuthorized is true.
		return go.AddComponent<ClickablePlaneScript>();
	}

	private static MenuNavigationScript Navigation(MenuGroupScript firstMenu)
	{
		MenuNavigationScript navigation = Make("Navigation", null).AddComponent<MenuNavigationScript>();
		navigation._currentMenu = firstMenu;
		// The back button is a root outside any menu, so Host shows it whenever it is active.
		navigation._backButton = Shape("BackButton", null, typeof(Animation)).AddComponent<ClickablePlaneScript>();
		return navigation;
	}

	// A grid icon prefab, with its number in the IDText child.
	private static GameObject Icon(string name, params Type[] scripts)
	{
		GameObject icon = EngineHost.Prefab(Shape(name, null, scripts));
		// IDText goes under the object that Prefab returns and carries the TextMesh for the icon's
		// number.
		Make("IDText", icon, typeof(TextMesh));
		return icon;
	}

	// The grid sits on the menu object, where an icon that opens a menu looks for that menu's grid.
	private static GenerateLevelIconsScript Grid(MenuGroupScript menu, string format, int count, GameObject icon, GameObject alternate, GameObject tutorial)
	{
		// Numbering starts at 1, so with format level_{0} the first icon stands for level_1.
		GenerateLevelIconsScript grid = menu.gameObject.AddComponent<GenerateLevelIconsScript>();
		grid._levelFormat = format;
		grid._levelFormatStartID = 1;
		grid._iconNumbers = count;
		grid._editIcon = icon;
		grid._alternateIcon = alternate;
		grid._tutorialIcon = tutorial;
		return grid;
	}

	// Sets a field that the scene holds and the script keeps private; a string names an enum value.
	private static void Set(object target, string field, object value)
	{
		// Looks up public and non-public instance fields declared on the target's own type; when
		// none matches, info is null and the next line throws.
		FieldInfo info = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
		// For example, "ClickDown" aimed at an enum field goes through Enum.Parse, which is
		// case-sensitive and throws on an unknown name, while a string aimed at a string field is
		// stored as it is.
		info.SetValue(target, value is string && info.FieldType.IsEnum ? Enum.Parse(info.FieldType, (string)value) : value);
	}

	#endregion
}
