// Stand-in for the I2 Localization plugin (I2.Loc): the current language from the setting
// GAME_LANGUAGE, no translations held (GetTermTranslation answers null, so the game shows the term),
// a real CSV reader and the components the game adds or finds. Not I2's code.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		static string current;

		public static string CurrentLanguage
		{
			get
			{
				if (current == null)
				{
					string l = Environment.GetEnvironmentVariable("GAME_LANGUAGE");
					current = string.IsNullOrEmpty(l) ? "English" : l;
				}
				return current;
			}
			set { current = value; }
		}

		public static string GetTermTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true)
		{
			return null;
		}
	}

	public static class LocalizationReader
	{
		// Reads rows of fields: a field may be quoted, and a quoted field may hold the separator,
		// line breaks and doubled quotes.
		public static List<string[]> ReadCSV(string Text, char Separator = ',')
		{
			var rows = new List<string[]>();
			var row = new List<string>();
			var field = new StringBuilder();
			bool quoted = false, any = false;
			for (int i = 0; i < Text.Length; i++)
			{
				char c = Text[i];
				if (quoted)
				{
					if (c == '"' && i + 1 < Text.Length && Text[i + 1] == '"') { field.Append('"'); i++; }
					else if (c == '"') quoted = false;
					else field.Append(c);
					continue;
				}
				if (c == '"') { quoted = true; any = true; }
				else if (c == Separator) { row.Add(field.ToString()); field.Clear(); any = true; }
				else if (c == '\n' || c == '\r')
				{
					if (c == '\r' && i + 1 < Text.Length && Text[i + 1] == '\n') i++;
					row.Add(field.ToString());
					field.Clear();
					rows.Add(row.ToArray());
					row.Clear();
					any = false;
				}
				else { field.Append(c); any = true; }
			}
			if (any || field.Length > 0)
			{
				row.Add(field.ToString());
				rows.Add(row.ToArray());
			}
			return rows;
		}
	}

	public class ResourceManager : MonoBehaviour { }

	public class Localize : MonoBehaviour
	{
		public string mTerm = "";

		public string Term { get { return mTerm; } set { mTerm = value; } }
	}
}
