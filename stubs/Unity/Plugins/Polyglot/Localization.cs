// Stand-in for Polyglot.Localization (Polyglot localization plug-in): the texts of
// Resources/Localization/Localization.csv (header "Key,English,French,...", one row per key, quoted
// fields allowed); an empty cell falls back to English. The selected language is kept in PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Polyglot
{
    public class Localization
    {
        const string ResourcePath = "Localization/Localization";
        const string LanguagePrefKey = "Polyglot.SelectedLanguage";

        static Localization instance;

        readonly Dictionary<string, List<string>> texts = new Dictionary<string, List<string>>();
        readonly List<Language> columns = new List<Language>();
        readonly List<ILocalize> listeners = new List<ILocalize>();

        public static Localization Instance
        {
            get { return instance ?? (instance = new Localization()); }
        }

        Localization()
        {
            SelectedLanguage = (Language)PlayerPrefs.GetInt(LanguagePrefKey, (int)Language.English);
            var asset = Resources.Load<TextAsset>(ResourcePath);
            if (asset == null)
            {
                Debug.LogError("Polyglot: localization CSV not found at Resources/" + ResourcePath);
                return;
            }
            var rows = ParseCsv(asset.text);
            for (var i = 1; i < rows[0].Count; i++)
            {
                Language language;
                // A header that names no member of this two-value Language gets -1, so later
                // columns keep their positions; such texts load but can never be selected, unlike
                // Polyglot, whose Language offers many more languages.
                columns.Add(Enum.TryParse(rows[0][i], out language) ? language : (Language)(-1));
            }
            foreach (var row in rows.Skip(1).Where(row => row.Count > 1 && row[0].Length > 0))
            {
                texts[row[0]] = row.Skip(1).ToList();
            }
        }

        public Language SelectedLanguage { get; private set; }

        public List<string> EnglishLanguageNames
        {
            get { return Enum.GetNames(typeof(Language)).ToList(); }
        }

        public static string Get(string key)
        {
            return Instance.GetText(key);
        }

        public static bool KeyExist(string key)
        {
            return key != null && Instance.texts.ContainsKey(key);
        }

        public void SelectLanguage(int language)
        {
            SelectedLanguage = (Language)language;
            PlayerPrefs.SetInt(LanguagePrefKey, language);
            foreach (var listener in listeners.ToList())
            {
                listener.OnLocalize();
            }
        }

        // Registers the listener and localizes it at once.
        public void AddOnLocalizeEvent(ILocalize localize)
        {
            listeners.Remove(localize);
            listeners.Add(localize);
            localize.OnLocalize();
        }

        public void RemoveOnLocalizeEvent(ILocalize localize)
        {
            listeners.Remove(localize);
        }

        // A missing key answers the key itself.
        string GetText(string key)
        {
            List<string> row;
            if (key == null || !texts.TryGetValue(key, out row))
            {
                Debug.LogWarning("Polyglot: no localization for key " + key);
                return key;
            }
            var text = Cell(row, SelectedLanguage);
            return string.IsNullOrEmpty(text) ? Cell(row, Language.English) : text;
        }

        string Cell(List<string> row, Language language)
        {
            var column = columns.IndexOf(language);
            return column >= 0 && column < row.Count ? row[column] : null;
        }

        static List<List<string>> ParseCsv(string csv)
        {
            var rows = new List<List<string>> { new List<string>() };
            var field = new StringBuilder();
            var quoted = false;
            for (var i = 0; i < csv.Length; i++)
            {
                var c = csv[i];
                if (quoted)
                {
                    if (c != '"') field.Append(c);
                    else if (i + 1 < csv.Length && csv[i + 1] == '"') field.Append(csv[++i]);
                    else quoted = false;
                }
                else if (c == '"') quoted = true;
                else if (c == ',' || c == '\n')
                {
                    rows[rows.Count - 1].Add(field.ToString());
                    field.Clear();
                    if (c == '\n') rows.Add(new List<string>());
                }
                else if (c != '\r') field.Append(c);
            }
            rows[rows.Count - 1].Add(field.ToString());
            return rows;
        }
    }
}
