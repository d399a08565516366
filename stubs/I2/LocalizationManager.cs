// Replacement for I2 Localization's LocalizationManager: the terms table read from I2Languages.csv and the current language.
using System;
using System.Collections.Generic;
using System.IO;
using CsvHelper;
using UnityEngine;

namespace I2.Loc
{
	/// <summary>
	/// Reads I2Languages.csv (next to the assemblies) once, on first use. Header: Key,English,Russian,...
	/// CsvHelper reads the cells (RFC 4180 quoting); the two characters \n in a cell become a newline.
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
			Dictionary<string, string[]> terms = new Dictionary<string, string[]>();
			using (CsvReader csv = CsvReader.FromFile(Path.Combine(AppContext.BaseDirectory, FileName)))
			{
				_languages = new List<string>(csv.Headers);
				_languages.RemoveAt(0);
				while (csv.Read())
				{
					string[] row = new string[csv.FieldCount];
					for (int i = 0; i < row.Length; i++)
					{
						row[i] = csv.GetString(i).Replace("\\n", "\n");
					}
					if (row[0] != "")
					{
						terms[row[0]] = row;
					}
				}
			}
			_terms = terms;
		}
	}
}
