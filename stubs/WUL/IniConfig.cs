// Stand-in for the maker's UI library WUL: reads and writes a plain INI file
// ("[Section]" lines, then "Key=Value" lines).
using System;
using System.Collections.Generic;
using System.IO;

namespace WUL.Configuration
{
    public class IniConfig
    {
        private readonly string path;

        public IniConfig(string path)
        {
            this.path = path;
        }

        public string ReadValue(string section, string key, string defaultValue)
        {
            var lines = ReadLines();
            int index = FindKey(lines, section, key, out _);
            return index < 0 ? defaultValue : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        public void WriteValue(string section, string key, string value)
        {
            var lines = ReadLines();
            int index = FindKey(lines, section, key, out int sectionEnd);
            if (index >= 0)
            {
                lines[index] = key + "=" + value;
            }
            else
            {
                if (sectionEnd < 0)
                {
                    lines.Add("[" + section + "]");
                    sectionEnd = lines.Count;
                }
                lines.Insert(sectionEnd, key + "=" + value);
            }
            File.WriteAllLines(path, lines);
        }

        private List<string> ReadLines()
        {
            return File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
        }

        /// <summary>
        /// Gives the line of the key in the section, or -1; sectionEnd is where a new key of that
        /// section goes, or -1 when there is no such section.
        /// </summary>
        private static int FindKey(List<string> lines, string section, string key, out int sectionEnd)
        {
            sectionEnd = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                }
                else if (!inSection || line.Length == 0)
                {
                    continue;
                }
                else
                {
                    int equals = line.IndexOf('=');
                    if (equals > 0 && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        return i;
                    }
                }
                if (inSection)
                {
                    sectionEnd = i + 1;
                }
            }
            return -1;
        }
    }
}
