/*
 * Loads a flat key-to-text table from a JSON resource for one language and serves formatted
 * strings from it. The table is filled at construction from the system language and replaced whole
 * by each SetLanguage call. All lookup paths end in GetTextValue, which falls back to the key
 * itself when a key is missing or formatting fails, so callers always get a displayable string.
 */
using System;
using LitJson;
using UnityEngine;
using System.Collections.Generic;
using Alsanor.Services.ErrorAnalytics;

namespace Alsanor.RoadToGlory.Localization
{
	public class LocalizationService : ILocalizationService
	{
		private IDictionary<string, string>	_map = new Dictionary<string, string>();
		private const string LOCALIZATION_FILES_PATH    = "Localization/";
		private const string DEFAULT_LANG	= "en";

		[PostConstruct]
		public void OnPostConstruct()
		{
			// Runs after injection, so a table is loaded before any GetText call made through the
			// injected service.
			SetLanguage(Language.SystemLanguageISOCode(Application.systemLanguage));
		}

		public void SetLanguage(string languageIsoCode)
		{
		    _map = GetData(languageIsoCode);
		}

		public string GetText(string key, params object[] values)
		{
		    if (key != null) return GetTextValue(key, values);
		    Log.Error("LOCALIZATION : GET TEXT", "tried to get text with null key ");
		    return string.Empty;
		}

		/// <summary>
		/// The count is prepended to the arguments, so it is always {0}. GetText(key, 3, "x")
		/// selects the plural key and formats with [3, "x"].
		/// </summary>
		public string GetText(LocalizationSingularPlural key, int amount, params object[] values)
		{
			var args = new object[values.Length + 1];
			args[0] = amount;
			Array.Copy(values, 0, args, 1, values.Length);
			return GetTextValue(key.GetKey(amount), args);
		}

	    /// <summary>
	    /// Counts consecutive variants key.1, key.2, … and picks one at random. With .1, .2 and .3
	    /// present, maximumRandom becomes 3 and Random.Range(1, 4) returns 1 to 3. A gap stops the
	    /// count, so .4 is never picked if .3 is missing.
	    /// </summary>
	    public string GetTextWithRandomIndex (string key, params object[] values)
	    {
            if (_map.ContainsKey(key + ".1") == false)
	        {
	            Debug.LogWarning("No translation for " + key + ".1");
	            return key;
	        }
            
	        int maximumRandom = 0;

            while (_map.ContainsKey(key + "." + (maximumRandom + 1)))
	        {
	             maximumRandom++;
	        }
               
	        int randomVariant = UnityEngine.Random.Range(1, maximumRandom + 1);
	        
	        return GetText (key + "." + randomVariant, values);
	    }

		private string GetTextValue(string key, object[] values)
		{
			string result;

			lock (_map)
			{
				var hasKey = _map.ContainsKey(key);
				// A missing key returns the key itself, so the untranslated key shows on screen
				// instead of an empty string.
				result = hasKey ? _map[key] : key;

				if (!hasKey)
					Debug.LogWarning(key + " has no value in localization");
			}

			try
			{
				// Formatting is skipped with no arguments, so texts containing literal braces are
				// safe only when no arguments are passed.
				if (values != null && values.Length > 0)
				{
					result = string.Format(result, values);
				}
			}
			catch (FormatException e)
			{
				Debug.LogWarning("FormatException in localization text: " + e);
				return key;
			}

			// Converts the two-character sequence backslash-n stored in the JSON text into a real
			// line break.
			result = result.Replace("\\n", "\n");
			return result;
		}

        private IDictionary<string, string> GetData(string lang)
		{
            IDictionary<string, string> result = new Dictionary<string, string>();
            string loc_path = LOCALIZATION_FILES_PATH + lang;
            // Falls back to the default English file when no resource exists for the requested
            // language; if that is also missing, or parsing fails, an empty table is returned and
            // every lookup yields its key.
            TextAsset data = Resources.Load(loc_path) as TextAsset;

            if (data == null)
            {
                var defaultPath = LOCALIZATION_FILES_PATH + DEFAULT_LANG;
                data = Resources.Load(defaultPath) as TextAsset;
                loc_path = defaultPath;
            }

            if (data != null)
            {
                try
                {
                    var language = JsonMapper.ToObject<Dictionary<string, string>>(data.text);
                    if (language != null) result = (IDictionary<string, string>) language;
                }
                catch (Exception e)
                {
                    Log.Error("LOCALIZATION : FAILED TO READ DATA (PARSING FAILED)", e.Message);
                }
            }
            else
            {
                Log.Error("LOCALIZATION : FAILED TO READ DATA (DATA NOT FOUND) ",
                    "asset path -> " + loc_path);
            }

		    return result;
        }
	}
}
