using System;

namespace AudioEnhance.Tests
{
    /// <summary>
    /// Reaches the internal ConfigManager through reflection. InternalsVisibleTo cannot serve
    /// here: Mono reads every assembly attribute of the program to find it, and fails on the
    /// ThemeInfo attribute, whose type is in PresentationFramework, which Mono lacks.
    /// </summary>
    internal static class ConfigManagerAccess
    {
        private static readonly Type ConfigManager =
            typeof(MainWindowModel).Assembly.GetType("AudioEnhance.Helper.ConfigManager");

        private static object Instance
        {
            get { return ConfigManager.GetProperty("Instance").GetValue(null); }
        }

        /// <summary>
        /// Puts the models into ConfigManager.Instance, as LoadConfig does.
        /// </summary>
        public static void Use(MainWindowModel main, MoreSettingsModel more = null)
        {
            ConfigManager.GetProperty("MainConfig").SetValue(Instance, main);
            ConfigManager.GetProperty("MoreConfig").SetValue(Instance, more);
        }

        public static void SetDefaultMainConfig()
        {
            ConfigManager.GetMethod("SetDefaultMainConfig").Invoke(Instance, null);
        }
    }
}
