using System.Collections.Generic;
using System.IO;

/// <summary>
/// A small INI reader: "[Section]" lines open a section, "KEY=VALUE" lines fill it; blank lines
/// and lines starting with ';' or '#' are skipped.
/// </summary>
public class IniParser
{
    private Dictionary<string, Dictionary<string, string>> m_Sections = new Dictionary<string, Dictionary<string, string>>();

    public IniParser(string path)
    {
        Dictionary<string, string> section = null;
        foreach (string rawLine in File.ReadAllLines(path))
        {
            string line = rawLine.Trim();
            if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#"))
            {
                continue;
            }
            if (line.StartsWith("[") && line.EndsWith("]"))
            {
                section = new Dictionary<string, string>();
                m_Sections[line.Substring(1, line.Length - 2).Trim()] = section;
                continue;
            }
            int index = line.IndexOf('=');
            if (section != null && index > 0)
            {
                section[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
            }
        }
    }

    public bool IsExistSection(string section)
    {
        return m_Sections.ContainsKey(section);
    }

    /// <summary>
    /// Null when the section or key is missing.
    /// </summary>
    public string GetSettingToString(string section, string key)
    {
        Dictionary<string, string> values;
        string value;
        if (m_Sections.TryGetValue(section, out values) && values.TryGetValue(key, out value))
        {
            return value;
        }
        return null;
    }

    /// <summary>
    /// 0 when the section or key is missing.
    /// </summary>
    public int GetSettingToInt32(string section, string key)
    {
        return System.Convert.ToInt32(GetSettingToString(section, key));
    }
}
