/*
 * Translates text ids through Localisation.csv, a semicolon-separated table that ships beside the
 * scripts: the first line names the columns, and each other line holds one text in each language.
 */
using System;
using System.IO;
using System.Linq;

public class LocalisationKit
{
	#region Private Members
	static private LocalisationKit _instance = null;  // Singleton Instance
	private string[][] _table = null;
	#endregion

	#region Properties
	static public LocalisationKit Instance
	{
		get {
			if (_instance == null) _instance = new LocalisationKit();
			return _instance;
		}
	}
	#endregion

	#region Constructor
	LocalisationKit()
	{
		_table = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localisation.csv")).Select(line => line.Split(';')).ToArray();
	}
	#endregion

	#region Public Methods

	/// <summary>
	/// Gives the lang column of the row whose keyColumn holds key, or key when there is none.
	/// </summary>
	public string Translate(string keyColumn, string lang, string key)
	{
		int keyIndex = Array.IndexOf(_table[0], keyColumn);
		int langIndex = Array.IndexOf(_table[0], lang);
		string[] row = _table.Skip(1).FirstOrDefault(r => r[keyIndex] == key);
		return row == null ? key : row[langIndex];
	}

	#endregion
}
