/*
 * Reads a CSV file whose first line names the columns and turns each later line into a new T by
 * setting the public property matching each header. Blank lines and lines starting with # are
 * skipped.
 */
using Godot;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Empty.preform.util;

public class CsvReaderUtil
{
	public List<T> ParseCsv<T>(string path) where T : new()
	{
		var result = new List<T>();
		if (!FileAccess.FileExists(path))
		{
			GD.PrintErr($"CSV文件不存在: {path}");
			return result;
		}

		using var file = FileAccess.Open(path, FileAccess.ModeFlags.Read);
		var headers = file.GetLine().Split(',').Select(h => h.Trim()).ToArray();

		while (!file.EofReached())
		{
			var line = file.GetLine();
			if (string.IsNullOrWhiteSpace(line) || line.StartsWith("#"))
				continue;

			var values = ParseCsvLine(line);
			var item = new T();

			// Only as many columns as both the header and the row have are mapped, so unmatched
			// properties keep their defaults.
			for (int i = 0; i < Mathf.Min(headers.Length, values.Length); i++)
			{
				var prop = typeof(T).GetProperty(headers[i]);
				if (prop != null)
				{
					var value = Convert.ChangeType(values[i], prop.PropertyType);
					prop.SetValue(item, value);
				}
			}

			result.Add(item);
		}

		return result;
	}

	private static string[] ParseCsvLine(string line)
	{
		// 当前实现假设CSV的值中不包含逗号
		return line.Split(',');
	}
}
