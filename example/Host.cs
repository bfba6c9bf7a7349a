// Plays the Unity host's part: loads the first scene, runs frames and turns typed commands into
// input. Only objects outside menus and under enabled menus are on screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
	#region Public Members
	public const float _frameSeconds = 0.05f;
	#endregion

	#region Public Methods

	// The first-profile scene when no profile is saved, else the menus.
	public static void Start()
	{
		EngineHost.LoadScene(WBProfileManager.Instance.ListOfProfiles.All(profile => profile == null) ? "FirstProfileScene" : "WBMenusScene");
	}

	// Runs one command; false when it is quit.
	public static bool Run(string line)
	{
		string[] parts = line.TrimStart().Split(' ', 2);
		string argument = parts.Length > 1 ? parts[1] : string.Empty;
		if (parts[0] != "type")
			argument = argument.Trim();
		switch (parts[0].TrimEnd())
		{
			case "": break;
			case "quit": return false;
			case "click": Click(argument); break;
			case "type": EngineHost.Type(argument); EngineHost.Step(_frameSeconds); break;
			case "wait": Wait(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture)); break;
			case "scene": Application.LoadLevel(argument); EngineHost.Step(_frameSeconds); break;
			case "show": foreach (KeyValuePair<string, GameObject> root in Labelled(EngineHost.Roots())) Show(root.Value, root.Key, 0); break;
			case "key":
				KeyCode key;
				if (!Enum.TryParse(argument, true, out key)) { Console.WriteLine("error: unknown key " + argument); break; }
				EngineHost.Press(key);
				EngineHost.Step(_frameSeconds);
				break;
			default: Console.WriteLine("error: unknown command " + parts[0]); break;
		}
		return true;
	}

	public static void Wait(float seconds)
	{
		for (float waited = 0f; waited < seconds - 0.0001f; waited += _frameSeconds)
			EngineHost.Step(_frameSeconds);
	}

	// The reachable object at PATH, such as ProfilesMenu/Slots/Slot[1]/Name, or null.
	public static GameObject Find(string path)
	{
		IEnumerable<GameObject> candidates = EngineHost.Roots();
		GameObject found = null;
		foreach (string part in path.Split('/'))
		{
			found = Labelled(candidates).Where(pair => pair.Key == part || pair.Key == part + "[0]").Select(pair => pair.Value).FirstOrDefault();
			if (found == null)
				return null;
			candidates = Children(found);
		}
		return found;
	}

	#endregion

	#region Private Methods

	// Mouse down on one frame, up on the next, with enter and exit around them.
	private static void Click(string path)
	{
		GameObject go = Find(path);
		if (go == null) { Console.WriteLine("error: nothing on screen at " + path); return; }
		EngineHost.SendMouse(go, "OnMouseEnter");
		EngineHost.MouseButtonDown(0);
		EngineHost.SendMouse(go, "OnMouseDown");
		EngineHost.Step(_frameSeconds);
		if (go.activeInHierarchy)
		{
			EngineHost.SendMouse(go, "OnMouseUp");
			EngineHost.SendMouse(go, "OnMouseUpAsButton");
			EngineHost.SendMouse(go, "OnMouseExit");
		}
		EngineHost.Step(_frameSeconds);
	}

	// A disabled menu has played its exit clip and is off screen, with all it holds.
	private static bool OnScreen(GameObject go)
	{
		MenuGroupScript menu = go.GetComponent<MenuGroupScript>();
		return go.activeInHierarchy && (menu == null || menu.enabled);
	}

	private static IEnumerable<GameObject> Children(GameObject go)
	{
		for (int i = 0; i < go.transform.childCount; ++i)
			yield return go.transform.GetChild(i).gameObject;
	}

	// Names the objects on screen, with an index where several share a name.
	private static List<KeyValuePair<string, GameObject>> Labelled(IEnumerable<GameObject> objects)
	{
		List<GameObject> shown = objects.Where(OnScreen).ToList();
		return shown.Select(go =>
		{
			List<GameObject> same = shown.Where(other => other.name == go.name).ToList();
			return new KeyValuePair<string, GameObject>(same.Count > 1 ? go.name + "[" + same.IndexOf(go) + "]" : go.name, go);
		}).ToList();
	}

	private static void Show(GameObject go, string label, int depth)
	{
		StringBuilder line = new StringBuilder(new string(' ', depth * 2) + label);
		TextMesh text = go.GetComponent<TextMesh>();
		if (text != null)
			line.Append(" \"" + text.text + "\"");
		Renderer renderer = go.GetComponent<Renderer>();
		if (renderer != null)
			line.Append(" renderer " + (renderer.enabled ? "on" : "off") + " " + (renderer.material != null ? renderer.material.name : "none"));
		ClickablePlaneScript clickable = go.GetComponent<ClickablePlaneScript>();
		if (clickable != null)
			line.Append(" clickable " + (clickable.enabled ? "on" : "off"));
		ToggleablePlaneScript toggle = go.GetComponent<ToggleablePlaneScript>();
		if (toggle != null)
			line.Append(toggle._isToggled ? " toggled" : " untoggled");
		Console.WriteLine(line);
		foreach (KeyValuePair<string, GameObject> child in Labelled(Children(go)))
			Show(child.Value, child.Key, depth + 1);
	}

	#endregion
}
