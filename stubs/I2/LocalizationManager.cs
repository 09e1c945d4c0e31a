// Stand-in for the I2 Localization package (I2.Loc): not the package, a plain replacement so the game's scripts run here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace I2.Loc {
    public static class LocalizationManager {
        static Dictionary<string, string> table;

        // The English text of the key in Localization.csv (Key,English), or null when the table lacks it.
        public static string GetTranslation(string key) {
            if (table == null) table = Load(Path.Combine(AppContext.BaseDirectory, "Localization.csv"));
            string text;
            return key != null && table.TryGetValue(key, out text) ? text : null;
        }

        static Dictionary<string, string> Load(string path) {
            var result = new Dictionary<string, string>();
            if (!File.Exists(path)) {
                UnityEngine.Debug.LogWarning("I2: no translation table at " + path);
                return result;
            }
            var rows = ParseCsv(File.ReadAllText(path));
            for (int i = 1; i < rows.Count; i++)
                if (rows[i].Count >= 2 && rows[i][0].Length > 0) result[rows[i][0]] = rows[i][1];
            return result;
        }

        // Comma-separated rows; a quoted field may hold commas, line breaks and doubled quotes.
        static List<List<string>> ParseCsv(string text) {
            var rows = new List<List<string>>();
            var row = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++) {
                char c = text[i];
                if (quoted) {
                    if (c != '"') field.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
                    else quoted = false;
                } else if (c == '"') quoted = true;
                else if (c == ',') { row.Add(field.ToString()); field.Clear(); }
                else if (c == '\n' || c == '\r') {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    row.Add(field.ToString()); field.Clear();
                    rows.Add(row); row = new List<string>();
                } else field.Append(c);
            }
            if (field.Length > 0 || row.Count > 0) { row.Add(field.ToString()); rows.Add(row); }
            return rows;
        }
    }
}
