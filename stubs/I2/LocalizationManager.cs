// Replacement for I2 Localization's LocalizationManager: the terms table read from I2Languages.csv and the current language.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
	/// <summary>
	/// Reads I2Languages.csv (next to the assemblies) once, on first use. Header: Key,English,Russian,...
	/// Cells follow RFC 4180 quoting; the two characters \n in a cell become a newline.
	/// </summary>
	public static class LocalizationManager
	{
		const string FileName = "I2Languages.csv";
		const string DefaultLanguage = "English";

		static List<string> _languages;
		static Dictionary<string, string[]> _terms;
		static List<string> _loggedTerms = new List<string>();

		// Null until set: the language then follows Application.systemLanguage.
		static string _currentLanguage;

		public static string CurrentLanguage
		{
			get
			{
				if (_currentLanguage != null)
				{
					return _currentLanguage;
				}
				string system = Application.systemLanguage.ToString();
				return HasLanguage(system) ? system : DefaultLanguage;
			}
			set
			{
				_currentLanguage = HasLanguage(value) ? value : DefaultLanguage;
			}
		}

		public static string CurrentRegion
		{
			get { return ""; }
		}

		/// <summary>
		/// The term's text in the current language; an empty cell gives the English text, a missing
		/// term (or an empty English cell) gives the term itself.
		/// </summary>
		internal static string GetTranslation(string term)
		{
			Load();
			string[] row;
			if (term == null || !_terms.TryGetValue(term, out row))
			{
				if (term != null && !_loggedTerms.Contains(term))
				{
					_loggedTerms.Add(term);
					Debug.Log("I2 Localization: missing term '" + term + "'");
				}
				return term;
			}
			string text = Cell(row, _languages.IndexOf(CurrentLanguage));
			if (text == "")
			{
				text = Cell(row, _languages.IndexOf(DefaultLanguage));
			}
			return text == "" ? term : text;
		}

		static string Cell(string[] row, int language)
		{
			// Column 0 is the key, so language i sits in column i + 1.
			if (language < 0 || language + 1 >= row.Length)
			{
				return "";
			}
			return row[language + 1];
		}

		static bool HasLanguage(string language)
		{
			Load();
			return _languages.Contains(language);
		}

		static void Load()
		{
			if (_terms != null)
			{
				return;
			}
			List<string[]> rows = ParseCsv(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, FileName)));
			_languages = new List<string>();
			for (int i = 1; i < rows[0].Length; i++)
			{
				_languages.Add(rows[0][i]);
			}
			Dictionary<string, string[]> terms = new Dictionary<string, string[]>();
			for (int i = 1; i < rows.Count; i++)
			{
				if (rows[i][0] != "")
				{
					terms[rows[i][0]] = rows[i];
				}
			}
			_terms = terms;
		}

		static List<string[]> ParseCsv(string text)
		{
			List<string[]> rows = new List<string[]>();
			List<string> row = new List<string>();
			StringBuilder cell = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (quoted)
				{
					if (c != '"')
					{
						cell.Append(c);
					}
					else if (i + 1 < text.Length && text[i + 1] == '"')
					{
						cell.Append('"');
						i++;
					}
					else
					{
						quoted = false;
					}
				}
				else if (c == '"')
				{
					quoted = true;
				}
				else if (c == ',')
				{
					row.Add(cell.ToString().Replace("\\n", "\n"));
					cell.Length = 0;
				}
				else if (c == '\n')
				{
					row.Add(cell.ToString().Replace("\\n", "\n"));
					cell.Length = 0;
					rows.Add(row.ToArray());
					row.Clear();
				}
				else if (c != '\r')
				{
					cell.Append(c);
				}
			}
			if (cell.Length > 0 || row.Count > 0)
			{
				row.Add(cell.ToString().Replace("\\n", "\n"));
				rows.Add(row.ToArray());
			}
			return rows;
		}
	}
}
