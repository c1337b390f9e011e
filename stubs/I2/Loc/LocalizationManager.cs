// Working replacement for I2 Localization's LocalizationManager (English and Spanish terms read from Resources/Localization.json).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        class LanguageData
        {
            public string code;
            public Dictionary<string, string> terms;
        }

        const string LanguageKey = "I2 Language";
        const string DefaultLanguage = "English";

        public static List<ILocalizationParamsManager> ParamManagers = new List<ILocalizationParamsManager>();

        static Dictionary<string, LanguageData> m_languages;
        static bool m_changeCultureInfo;

        public static bool IsRight2Left
        {
            // Always false in this stub, whereas I2 Localization reports true when the current
            // language is written right to left.
            get { return false; }
        }

        public static string CurrentLanguage
        {
            get
            {
                string language = PlayerPrefs.GetString(LanguageKey, DefaultLanguage);
                return Languages.ContainsKey(language) ? language : DefaultLanguage;
            }
            set
            {
                string language = FindLanguage(value, true);
                if (language == null)
                    return;
                PlayerPrefs.SetString(LanguageKey, language);
                SetCultureInfo();
                LocalizeAll(true);
            }
        }

        static Dictionary<string, LanguageData> Languages
        {
            get
            {
                if (m_languages == null)
                {
                    string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.json");
                    JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
                    m_languages = JsonSerializer.Deserialize<Dictionary<string, LanguageData>>(File.ReadAllText(path), options);
                }
                return m_languages;
            }
        }

        static string FindLanguage(string name, bool allowDiscartingRegion)
        {
            if (name == null)
                return null;
            if (Languages.ContainsKey(name))
                return name;
            int region = name.IndexOf('(');
            if (allowDiscartingRegion && region > 0 && Languages.ContainsKey(name.Substring(0, region).Trim()))
                return name.Substring(0, region).Trim();
            return null;
        }

        /// <summary>
        /// Initialize is ignored in this stub, since Languages loads the file on first use anyway.
        /// </summary>
        public static bool HasLanguage(string Language, bool AllowDiscartingRegion = true, bool Initialize = true)
        {
            return FindLanguage(Language, AllowDiscartingRegion) != null;
        }

        /// <summary>
        /// FixForRTL, maxLineLengthForRTL and ignoreRTLnumbers are ignored here, while I2
        /// Localization uses them to reshape right-to-left text.
        /// </summary>
        public static string GetTermTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true)
        {
            string translation;
            if (Term != null && Languages[CurrentLanguage].terms.TryGetValue(Term, out translation))
                return translation;
            return null;
        }

        public static void ApplyLocalizationParams(ref string translation, GameObject root)
        {
            if (translation == null)
                return;
            int start = translation.IndexOf("{[", StringComparison.Ordinal);
            while (start >= 0)
            {
                int end = translation.IndexOf("]}", start + 2, StringComparison.Ordinal);
                if (end < 0)
                    break;
                string name = translation.Substring(start + 2, end - start - 2);
                string value = GetParameterValue(name, root);
                if (value != null)
                {
                    translation = translation.Substring(0, start) + value + translation.Substring(end + 2);
                    start = translation.IndexOf("{[", start + value.Length, StringComparison.Ordinal);
                }
                else
                {
                    start = translation.IndexOf("{[", end + 2, StringComparison.Ordinal);
                }
            }
        }

        static string GetParameterValue(string name, GameObject root)
        {
            if (root != null)
            {
                foreach (ILocalizationParamsManager manager in root.GetComponents<ILocalizationParamsManager>())
                {
                    string value = manager.GetParameterValue(name);
                    if (value != null)
                        return value;
                }
            }
            foreach (ILocalizationParamsManager manager in ParamManagers)
            {
                string value = manager.GetParameterValue(name);
                if (value != null)
                    return value;
            }
            return null;
        }

        public static void LocalizeAll(bool Force = false)
        {
            foreach (Localize localize in UnityEngine.Object.FindObjectsOfType<Localize>())
                localize.OnLocalize(Force);
        }

        public static void EnableChangingCultureInfo(bool bEnable)
        {
            m_changeCultureInfo = bEnable;
            SetCultureInfo();
        }

        static void SetCultureInfo()
        {
            if (!m_changeCultureInfo)
                return;
            CultureInfo culture = CultureInfo.GetCultureInfo(Languages[CurrentLanguage].code);
            CultureInfo.CurrentCulture = culture;
            CultureInfo.CurrentUICulture = culture;
        }
    }
}
