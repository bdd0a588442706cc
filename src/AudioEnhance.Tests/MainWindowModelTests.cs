using Common.Helper;
using System.IO;
using Xunit;

namespace AudioEnhance.Tests
{
    public class MainWindowModelTests
    {
        /// <summary>
        /// A model with the presets of device 0 and source 0, as LoadConfig makes one.
        /// </summary>
        internal static MainWindowModel PresetModel()
        {
            var model = new MainWindowModel();
            ConfigManagerAccess.Use(model);
            ConfigManagerAccess.SetDefaultMainConfig();
            return model;
        }

        private static void ChangeEverySetting(MainWindowModel model)
        {
            model.SelectedPlaybackDevice = 1;
            model.SelectedAudioSourceType = 2;
            model.EQEnabled = true;
            model.SelectedEQProfile = 6;
            model.IsPowerOn = true;
            model.AdvancedSettings[0].Value = 9;
            model.AdvancedSettings[1].Enabled = false;
        }

        [Fact]
        public void SettersReachTheProcessorOnlyOnceInitialized()
        {
            using (var device = new DataDevice("Speakers|IOA CAS Virtual"))
            {
                MainWindowModel model = PresetModel();
                device.Clear();

                ChangeEverySetting(model);
                Assert.Empty(device.Calls("ClassMethodCall_VOID_I4"));
                Assert.Empty(device.Calls("ClassMethodCall_VOID_F40"));
                Assert.Empty(device.Calls("ClassMethodCall_VOID_I48"));
                Assert.Empty(device.Calls("AudioPolicyEntry"));

                model.Initialized = true;
                ChangeEverySetting(model);
                Assert.Equal(new[] { "0 15 1", "0 16 2", "0 11 1" }, device.Calls("ClassMethodCall_VOID_I4"));
                Assert.Equal(new[] { "0 12 5 5 4.5 3.3 1 0 1.7 2.6 2 1.5" }, device.Calls("ClassMethodCall_VOID_F40"));
                Assert.Equal(new[] { "1 0" }, device.Calls("AudioPolicyEntry"));
                // Value and Enabled each send the list; the first pass already cleared Enabled.
                string advanced = "0 17 1 9 0 8 1 7 1 4 1 3 1 3";
                Assert.Equal(new[] { advanced, advanced }, device.Calls("ClassMethodCall_VOID_I48"));
            }
        }

        [Fact]
        public void AdvancedSettingsReadFromDiskReachTheProcessorOnceInitialized()
        {
            using (var device = new DataDevice())
            {
                string path = Path.GetTempFileName();
                SerializerHelper.Serialize(PresetModel(), path);
                MainWindowModel model = SerializerHelper.DeSerialize<MainWindowModel>(path);
                File.Delete(path);
                device.Clear();

                model.Initialized = true;
                model.AdvancedSettings[0].Value = 9;

                Assert.Equal(new[] { "0 17 1 9 1 8 1 7 1 4 1 3 1 3" }, device.Calls("ClassMethodCall_VOID_I48"));
            }
        }
    }
}
