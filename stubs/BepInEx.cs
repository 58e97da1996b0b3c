// Stand-in for BepInEx, the plug-in loader: the plug-in base class and attributes, its config
// folder and its log sources, whose lines go to the console.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public string Name { get; }

        public BepInPlugin(string guid, string name, string version)
        {
            Name = name;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BepInProcess : Attribute
    {
        public BepInProcess(string processName)
        {
        }
    }

    public static class Paths
    {
        // BepInEx/config under the current folder, unless a host or a test sets another.
        public static string ConfigPath { get; set; } = Path.Combine("BepInEx", "config");
    }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        // Each plug-in gets a log source named from its [BepInPlugin].
        protected ManualLogSource Logger { get; }

        protected BaseUnityPlugin()
        {
            Logger = new ManualLogSource(GetType().GetCustomAttribute<BepInPlugin>().Name);
            Logging.Logger.Sources.Add(Logger);
        }
    }
}

namespace BepInEx.Logging
{
    public static class Logger
    {
        public static ICollection<ManualLogSource> Sources { get; } = new HashSet<ManualLogSource>();
    }

    public class ManualLogSource
    {
        public string SourceName { get; }

        public ManualLogSource(string sourceName)
        {
            SourceName = sourceName;
        }

        public void LogInfo(object data) => Log("Info", data);

        public void LogWarning(object data) => Log("Warning", data);

        // A source's lines reach the console only once it is in Logger.Sources.
        private void Log(string level, object data)
        {
            if (Logger.Sources.Contains(this))
            {
                Console.WriteLine($"[{level,-7}:{SourceName}] {data}");
            }
        }
    }
}
