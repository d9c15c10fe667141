using System;
using System.Collections.Generic;

/// <summary>
/// Helpers for the game's data tables and clock.
/// </summary>
public static class ROHelper
{
	/// <summary>
	/// Rows read from a CSV table, the first row naming the columns, as one dictionary per row from
	/// column name to value. Blank rows are skipped; a short row gives "" for its missing columns.
	/// </summary>
	public static List<Dictionary<string, string>> ConvertCsvListToDictWithAttributes(List<string[]> rows)
	{
		List<Dictionary<string, string>> result = new List<Dictionary<string, string>>();
		if (rows.Count == 0)
		{
			return result;
		}
		string[] attributes = rows[0];
		for (int i = 1; i < rows.Count; i++)
		{
			string[] row = rows[i];
			if (string.Join(string.Empty, row).Trim().Length == 0)
			{
				continue;
			}
			Dictionary<string, string> dict = new Dictionary<string, string>();
			for (int j = 0; j < attributes.Length; j++)
			{
				dict[attributes[j]] = j < row.Length ? row[j] : string.Empty;
			}
			result.Add(dict);
		}
		return result;
	}

	/// <summary>
	/// Now, in whole seconds since 1970-01-01 UTC.
	/// </summary>
	public static int MyTime()
	{
		return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}
}
