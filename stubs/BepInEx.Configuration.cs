// Stand-in for BepInEx's settings files: a ConfigFile binds typed entries to an INI file, which
// the ini-parser-netstandard package reads and writes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using IniParser;
using IniParser.Model;

namespace BepInEx.Configuration
{
    public class ConfigEntry<T>
    {
        public T Value { get; set; }
    }

    public class ConfigFile
    {
        private readonly string _path;
        private readonly IniData _read;
        // Each bound entry writes its section, current value and description into the data to save.
        private readonly List<Action<IniData>> _entries = new List<Action<IniData>>();

        public ConfigFile(string configPath, bool saveOnInit)
        {
            _path = configPath;
            if (File.Exists(_path))
            {
                _read = new FileIniDataParser().ReadFile(_path);
            }
            else if (saveOnInit)
            {
                Save();
            }
        }

        // The file's value for the section and key when it parses as T, else the default.
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            var entry = new ConfigEntry<T> { Value = defaultValue };
            if (_read != null && _read.TryGetKey(section + _read.SectionKeySeparator + key, out string text))
            {
                try
                {
                    entry.Value = (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
                }
                catch (Exception e) when (e is FormatException || e is OverflowException)
                {
                }
            }
            _entries.Add(data =>
            {
                data.Sections.AddSection(section);
                data[section].AddKey(key, Convert.ToString(entry.Value, CultureInfo.InvariantCulture));
                data[section].GetKeyData(key).Comments.AddRange(description.Split(Environment.NewLine));
            });
            return entry;
        }

        public void Save()
        {
            var data = new IniData();
            foreach (Action<IniData> entry in _entries)
            {
                entry(data);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            new FileIniDataParser().WriteFile(_path, data);
        }
    }
}
