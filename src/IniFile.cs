using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace BLSoft
{
    /// <summary>
    /// One plain INI file: [Section] lines and key=value lines, lines starting with ';' are
    /// comments. Section and key names are compared without regard to case or the blanks around
    /// them, as in Windows' own INI files.
    /// </summary>
    public class IniFile
    {
        private readonly string path;

        public IniFile(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Returns the key's value as the default's type (string, Int32, Boolean or DateTime), or
        /// the default when the file, section or key is missing or the value can't be read as it.
        /// </summary>
        public T ReadValue<T>(string section, string key, T defaultValue)
        {
            List<string> lines = ReadLines();
            int index = Find(lines, section, key, out _);
            if (index < 0) return defaultValue;

            string text = lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
            try
            {
                return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Sets this one key, in a culture-invariant form, and keeps every other line of the file.
        /// A missing key is added to its section, a missing section at the end of the file.
        /// </summary>
        public void WriteValue<T>(string section, string key, T value)
        {
            string text = value is DateTime date
                ? date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
                : Convert.ToString(value, CultureInfo.InvariantCulture);

            List<string> lines = ReadLines();
            int index = Find(lines, section, key, out int sectionEnd);
            if (index >= 0) lines[index] = key + "=" + text;
            else if (sectionEnd >= 0) lines.Insert(sectionEnd, key + "=" + text);
            else lines.AddRange(new[] { "[" + section + "]", key + "=" + text });
            File.WriteAllLines(path, lines);
        }

        private List<string> ReadLines()
        {
            return File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
        }

        /// <summary>
        /// Returns the index of the key's line, or -1; sectionEnd is the index just after the
        /// section's last non-blank line, or -1 when there is no such section.
        /// </summary>
        private static int Find(List<string> lines, string section, string key, out int sectionEnd)
        {
            sectionEnd = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = SameName(line.Substring(1, line.Length - 2), section);
                    if (inSection) sectionEnd = i + 1;
                    continue;
                }
                if (!inSection || line.Length == 0) continue;

                sectionEnd = i + 1;
                int equals = line.IndexOf('=');
                if (equals > 0 && SameName(line.Substring(0, equals), key)) return i;
            }
            return -1;
        }

        private static bool SameName(string a, string b)
        {
            return string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
