/*
 * Keeps one shared copy of the application's two settings objects and moves them to and from two
 * .xml files in one folder under the common application data folder. LoadConfig must run before
 * anything reads MainConfig or MoreConfig or calls SaveConfig, because until then both properties
 * are null. It deserializes each file and, when a result comes back null, builds defaults instead.
 * Main defaults come from SetDefaultMainConfig, which picks one of nine advanced-setting presets
 * from the selected playback device and audio source type, replaces the EQ profile list and pushes
 * the preset out through SendAdvancedSettings.
 */
using System;
using System.Collections.Generic;
using Common.Helper;

namespace AudioEnhance.Helper
{
    /// <summary>
    /// 负责配置序列化与反序列化和相关操作的类
    /// </summary>
    class ConfigManager
    {
        /// <summary>
        /// Backing field for the single instance; it stays null until Instance is first read.
        /// </summary>
        private static ConfigManager _Instance;
        public static ConfigManager Instance
        {
            get
            {
                // The instance is built on first access and the same object is returned on every
                // later read, so all callers share one MainConfig and one MoreConfig.
                if (_Instance == null)
                {
                    _Instance = new ConfigManager();
                }
                return _Instance;
            }
        }

        private string ConfigDir
        {
            get
            {
                // Both settings files live in this folder; the trailing backslash lets the file
                // paths below be built by plain string concatenation.
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\iSurround\";
            }
        }

        private string MainConfigPath
        {
            get
            {
                return ConfigDir + "MainConfig.xml";
            }
        }

        private string MoreConfigPath
        {
            get
            {
                return ConfigDir + "DeviceConfig.xml";
            }
        }

        public MainWindowModel MainConfig { get; set; }

        public MoreSettingsModel MoreConfig { get; set; }

        /// <summary>
        /// Loads the main settings first and the device settings second, then marks the main model
        /// as initialized as the final step. After this call both properties are non-null, whether
        /// the files were read or defaults were built.
        /// </summary>
        public void LoadConfig()
        {
            //load main config
            MainConfig = SerializerHelper.DeSerialize<MainWindowModel>(MainConfigPath);
            // A null result means no usable main settings were read, so a full default model is
            // built instead.
            if (MainConfig == null)
            {
                MainConfig = new MainWindowModel();
                // Both selections are set to 0 before SetDefaultMainConfig runs, because
                // SetDefaultAdvan reads them to choose its preset; with 0 and 0 the first branch
                // supplies the advanced settings.
                MainConfig.SelectedPlaybackDevice = 0;
                MainConfig.SelectedAudioSourceType = 0;
                SetDefaultMainConfig();
            }
            else
            {
                // Profiles read from the file are flagged as initialized, whereas the profiles
                // SetDefaultMainConfig creates are left as the constructor makes them.
                MainConfig.EQProfiles.ForEach((eq => eq.Initialized = true));
                // Loaded advanced settings are pushed out here; on the default path the same call
                // happens at the end of SetDefaultAdvan instead, so it runs on both paths.
                MainConfig.SendAdvancedSettings();
            }

            //load more settings config
            MoreConfig = SerializerHelper.DeSerialize<MoreSettingsModel>(MoreConfigPath);
            if (MoreConfig == null)
            {
                // Device settings get fixed defaults when nothing was read: input delay 30, output
                // delay 60, only the second of the three delay flags set, and device index 0.
                MoreConfig = new MoreSettingsModel();
                MoreConfig.inputdelay = 30;
                MoreConfig.outputdelay = 60;
                MoreConfig.Delay1 = false;
                MoreConfig.Delay2 = true;
                MoreConfig.Delay3 = false;
                MoreConfig.SelectedDevice = 0;
            }

            // Set last, after both models exist. SaveConfig clears this flag before writing, so
            // the stored file holds false and it becomes true again only when the next load
            // finishes.
            MainConfig.Initialized = true;
        }

        /// <summary>
        /// Resets the main model to factory values for its current device and source selection. It
        /// assumes MainConfig is already non-null.
        /// </summary>
        public void SetDefaultMainConfig()
        {
            // Copies the current Advan value into Advan_user before the preset and EQ reset below
            // run.
            MainConfig.Advan_user = MainConfig.Advan;

            // The preset depends on the two selections, so callers that change a selection before
            // calling this method get the matching preset.
            SetDefaultAdvan(MainConfig.SelectedPlaybackDevice, MainConfig.SelectedAudioSourceType);
            MainConfig.EQEnabled = false;
            MainConfig.FreEnabled = false;
            // Replaces any existing list with eight profiles, each with ten band values. The first
            // seven pass false as the last argument; the final one has ten zero values and passes
            // true.
            MainConfig.EQProfiles = new List<EQProfile>() { new EQProfile("流行",
                new float[] { -1.4f, -1.4f, -1.4f, -0.15f, 3.7f, 3.5f, -0.3f, -0.36f, -0.4f, -0.4f }, false),
                new EQProfile("古典", new float[] {-0.65f, -0.65f, -0.65f, -0.3f, -0.3f, 0.13f, 1.2f, 3.1f, 3.3f, 4.5f }, false),
                new EQProfile("舞曲", new float[]{ 3.5f, 3f, 1.8f, 0f, -0.6f, -0.47f, -2f, -2.1f, -2.7f, -0.2f }, false),
                new EQProfile("摇滚", new float[]{ 6f, 5f, 4.5f, 1.2f, -3.5f, -3.2f, -0.13f, 2.7f, 5.2f, 4.8f }, false),
                new EQProfile("人声", new float[]{ -2.7f, -2.7f, -2.7f, -3.1f, -1.5f, 2.2f, 1.7f, -1f, -2.9f, -2.5f }, false),
                new EQProfile("爵士", new float[]{ -0.4f, -0.5f, 1.5f, 2.45f, 1.8f, 0f, -1.5f, -1.7f, -1.6f, -1.4f }, false),
                new EQProfile("民谣", new float[]{ 5f, 5f, 4.5f, 3.3f, 1f, 0f, 1.7f, 2.6f, 2f, 1.5f }, false), 
                new EQProfile("自定义",new float[10], true) };
            // Count is 8, so this selects index 7, the last, all-zero profile with the true flag;
            // adding or removing profiles changes the index but still selects the last one.
            MainConfig.SelectedEQProfile = MainConfig.EQProfiles.Count - 1;
        }

        /// <summary>
        /// Requires LoadConfig to have run, since MainConfig is dereferenced at once. The main file
        /// is written before the device file.
        /// </summary>
        public void SaveConfig()
        {
            // Cleared before serializing so the stored value is false; it is not set back to true
            // here, so the in-memory model keeps false after a save.
            MainConfig.Initialized = false;
            SerializerHelper.Serialize(MainConfig, MainConfigPath);
            SerializerHelper.Serialize(MoreConfig, MoreConfigPath);
        }

        /// <summary>
        /// Private so the only way to get an instance is through Instance.
        /// </summary>
        private ConfigManager()
        {
        }

        /// <summary>
        /// The playback device index and the audio source type index are each 0 to 2. Any other
        /// pair matches no branch and leaves AdvancedSettings as it was.
        /// </summary>
        private void SetDefaultAdvan(int playbackDevice, int audioSourceType)
        {
            // Nine independent checks, one per pair of indexes, so at most one list is assigned.
            // Every list has the same eight setting types in the same order, each with Maximum 10.
            // DRC is 1 and Clipper is 3 in all of them. Sound position is enabled only when the
            // playback device is 0 and the source type is 0 or 1.
            if (playbackDevice == 0 && audioSourceType == 0)
            {
                MainConfig.AdvancedSettings = new List<AdvancedSetting>() {
                    new AdvancedSetting(SettingType.DialogueEnhance){ Name = "对白增强", Maximum = 10, Value = 5, Enabled = true },
                    new AdvancedSetting(SettingType.SoundFieldWidth){ Name = "声场宽度", Maximum = 10, Value = 8, Enabled = true },
                    new AdvancedSetting(SettingType.RoomSimulation){ Name = "环境音效", Maximum = 10, Value = 7, Enabled = true },
                    new AdvancedSetting(SettingType.SoundPosition){ Name = "声像位置", Maximum = 10, Value = 4, Enabled = true },
                    new AdvancedSetting(SettingType.SpeakerSize){ Name = "扬声器尺寸", Maximum = 10, Value = 3, Enabled = true },
                    new AdvancedSetting(SettingType.BassBoost){ Name = "低音强度", Maximum = 10, Value = 3, Enabled = true },
                    new AdvancedSetting(SettingType.DRC){ Name = "自动音量均衡", Maximum = 10, Value = 1, Enabled = true },
                    new AdvancedSetting(SettingType.Clipper){ Name = "限幅器", Maximum = 10, Value = 3, Enabled = true }
                };
            }
            if (playbackDevice == 0 && audioSourceType == 1)
            {
                MainConfig.AdvancedSettings = new List<AdvancedSetting>() { 
                    new AdvancedSetting(SettingType.DialogueEnhance){ Name = "对白增强", Maximum = 10, Value = 4, Enabled = true },
                    new AdvancedSetting(SettingType.SoundFieldWidth){ Name = "声场宽度", Maximum = 10, Value = 5, Enabled = true },
                    new AdvancedSetting(SettingType.RoomSimulation){ Name = "环境音效", Maximum = 10, Value = 2, Enabled = true },
                    new AdvancedSetting(SettingType.SoundPosition){ Name = "声像位置", Maximum = 10, Value = 5, Enabled = true },
                    new AdvancedSetting(SettingType.SpeakerSize){ Name = "扬声器尺寸", Maximum = 10, Value = 1, Enabled = true },
                    new AdvancedSetting(SettingType.BassBoost){ Name = "低音强度", Maximum = 10, Value = 2, Enabled = true },
                    new AdvancedSetting(SettingType.DRC){ Name = "自动音量均衡", Maximum = 10, Value = 1, Enabled = true },
                    new AdvancedSetting(SettingType.Clipper){ Name = "限幅器", Maximum = 10, Value = 3, Enabled = true }
                };
            }
            if (playbackDevice == 0 && audioSourceType == 2)
            {
                MainConfig.AdvancedSettings = new List<AdvancedSetting>() { 
                    new AdvancedSetting(SettingType.DialogueEnhance){ Name = "对白增强", Maximum = 10, Value = 4, Enabled = true },
                    new AdvancedSetting(SettingType.SoundFieldWidth){ Name = "声场宽度", Maximum = 10, Value = 8, Enabled = true },
                    new AdvancedSetting(SettingType.RoomSimulation){ Name = "环境音效", Maximum = 10, Value = 5, Enabled = true },
                    new AdvancedSetting(SettingType.SoundPosition){ Name = "声像位置", Maximum = 10, Value = 5, Enabled = false },
                    new AdvancedSetting(SettingType.SpeakerSize){ Name = "扬声器尺寸", Maximum = 10, Value = 5, Enabled = true },
                    new AdvancedSetting(SettingType.BassBoost){ Name = "低音强度", Maximum = 10, Value = 4, Enabled = true },
                    new AdvancedSetting(SettingType.DRC){ Name = "自动音量均衡", Maximum = 10, Value = 1, Enabled = true },
                    new AdvancedSetting(SettingType.Clipper){ Name = "限幅器", Maximum = 10, Value = 3, Enabled = true }
                };
            }
            if (playbackDevice == 1 && audioSourceType == 0)
            {
                MainConfig.AdvancedSettings = new List<AdvancedSetting>() {
                    new AdvancedSetting(SettingType.DialogueEnhance){ Name = "对白增强", Maximum = 10, Value = 6, Enabled = true },
                    new AdvancedSetting(SettingType.SoundFieldWidth){ Name = "声场宽度", Maximum = 10, Value = 7, Enabled = true },
                    new AdvancedSetting(SettingType.RoomSimulation){ Name = "环境音效", Maximum = 10, Value = 4, Enabled = true },
                    new AdvancedSetting(SettingType.SoundPosition){ Name = "声像位置", Maximum = 10, Value = 0, Enabled = false },
                    new AdvancedSetting(SettingType.SpeakerSize){ Name = "扬声器尺寸", Maximum = 10, Value = 2, Enabled = true },
                    new AdvancedSetting(SettingType.BassBoost){ Name = "低音强度", Maximum = 10, Value = 5, Enabled = true },
                    new AdvancedSetting(SettingType.DRC){ Name = "自动音量均衡", Maximum = 10, Value = 1, Enabled = true },
                    new AdvancedSetting(SettingType.Clipper){ Name = "限幅器", Maximum = 10, Value = 3, Enabled = true }
                };
            }
            if (playbackDevice == 1 && audioSourceType == 1)
            {
                MainConfig.AdvancedSettings = new List<AdvancedSetting>() {
                    new AdvancedSetting(SettingType.DialogueEnhance){ Name = "对白增强", Maximum = 10, Value = 5, Enabled = true },
                    new AdvancedSetting(SettingType.SoundFieldWidth){ Name = "声场宽度", Maximum = 10, Value = 5, Enabled = true },
                    new AdvancedSetting(SettingType.RoomSimulation){ Name = "环境音效", Maximum = 10, Value = 0, Enabled = true },
                    new AdvancedSetting(SettingType.SoundPosition){ Name = "声像位置", Maximum = 10, Value = 0, Enabled = false },
                    new AdvancedSetting(SettingType.SpeakerSize){ Name = "扬声器尺寸", Maximum = 10, Value = 2, Enabled = true },
                    new AdvancedSetting(SettingType.BassBoost){ Name = "低音强度", Maximum = 10, Value = 1, Enabled = true },
                    new AdvancedSetting(SettingType.DRC){ Name = "自动音量均衡", Maximum = 10, Value = 1, Enabled = true },
                    new AdvancedSetting(SettingType.Clipper){ Name = "限幅器", Maximum = 10, Value = 3, Enabled = true }
                };
            }
            // Example: device 1 with source type 2 gives dialogue 6, field width 8, room
            // simulation 6 and bass 5, with sound position disabled at 0.
            if (playbackDevice == 1 && audioSourceType == 2)
            {
                MainConfig.AdvancedSettings = new List<AdvancedSetting>() { 
                    new AdvancedSetting(SettingType.DialogueEnhance){ Name = "对白增强", Maximum = 10, Value = 6, Enabled = true },
                    new AdvancedSetting(SettingType.SoundFieldWidth){ Name = "声场宽度", Maximum = 10, Value = 8, Enabled = true },
                    new AdvancedSetting(SettingType.RoomSimulation){ Name = "环境音效", Maximum = 10, Value = 6, Enabled = true },
                    new AdvancedSetting(SettingType.SoundPosition){ Name = "声像位置", Maximum = 10, Value = 0, Enabled = false },
                    new AdvancedSetting(SettingType.SpeakerSize){ Name = "扬声器尺寸", Maximum = 10, Value = 2, Enabled = true },
                    new AdvancedSetting(SettingType.BassBoost){ Name = "低音强度", Maximum = 10, Value = 5, Enabled = true },
                    new AdvancedSetting(SettingType.DRC){ Name = "自动音量均衡", Maximum = 10, Value = 1, Enabled = true },
                    new AdvancedSetting(SettingType.Clipper){ Name = "限幅器", Maximum = 10, Value = 3, Enabled = true }
                };
            }
            if (playbackDevice == 2 && audioSourceType == 0)
            {
                MainConfig.AdvancedSettings = new List<AdvancedSetting>() {
                    new AdvancedSetting(SettingType.DialogueEnhance){ Name = "对白增强", Maximum = 10, Value = 5, Enabled = true },
                    new AdvancedSetting(SettingType.SoundFieldWidth){ Name = "声场宽度", Maximum = 10, Value = 8, Enabled = true },
                    new AdvancedSetting(SettingType.RoomSimulation){ Name = "环境音效", Maximum = 10, Value = 5, Enabled = true },
                    new AdvancedSetting(SettingType.SoundPosition){ Name = "声像位置", Maximum = 10, Value = 0, Enabled = false },
                    new AdvancedSetting(SettingType.SpeakerSize){ Name = "扬声器尺寸", Maximum = 10, Value = 3, Enabled = true },
                    new AdvancedSetting(SettingType.BassBoost){ Name = "低音强度", Maximum = 10, Value = 2, Enabled = true },
                    new AdvancedSetting(SettingType.DRC){ Name = "自动音量均衡", Maximum = 10, Value = 1, Enabled = true },
                    new AdvancedSetting(SettingType.Clipper){ Name = "限幅器", Maximum = 10, Value = 3, Enabled = true }
                };
            }
            // The only preset in which speaker size is disabled.
            if (playbackDevice == 2 && audioSourceType == 1)
            {
                MainConfig.AdvancedSettings = new List<AdvancedSetting>() {
                    new AdvancedSetting(SettingType.DialogueEnhance){ Name = "对白增强", Maximum = 10, Value = 4, Enabled = true },
                    new AdvancedSetting(SettingType.SoundFieldWidth){ Name = "声场宽度", Maximum = 10, Value = 5, Enabled = true },
                    new AdvancedSetting(SettingType.RoomSimulation){ Name = "环境音效", Maximum = 10, Value = 0, Enabled = true },
                    new AdvancedSetting(SettingType.SoundPosition){ Name = "声像位置", Maximum = 10, Value = 0, Enabled = false },
                    new AdvancedSetting(SettingType.SpeakerSize){ Name = "扬声器尺寸", Maximum = 10, Value = 2, Enabled = false },
                    new AdvancedSetting(SettingType.BassBoost){ Name = "低音强度", Maximum = 10, Value = 1, Enabled = true },
                    new AdvancedSetting(SettingType.DRC){ Name = "自动音量均衡", Maximum = 10, Value = 1, Enabled = true },
                    new AdvancedSetting(SettingType.Clipper){ Name = "限幅器", Maximum = 10, Value = 3, Enabled = true }
                };
            }
            if (playbackDevice == 2 && audioSourceType == 2)
            {
                MainConfig.AdvancedSettings = new List<AdvancedSetting>() { 
                    new AdvancedSetting(SettingType.DialogueEnhance){ Name = "对白增强", Maximum = 10, Value = 4, Enabled = true },
                    new AdvancedSetting(SettingType.SoundFieldWidth){ Name = "声场宽度", Maximum = 10, Value = 8, Enabled = true },
                    new AdvancedSetting(SettingType.RoomSimulation){ Name = "环境音效", Maximum = 10, Value = 6, Enabled = true },
                    new AdvancedSetting(SettingType.SoundPosition){ Name = "声像位置", Maximum = 10, Value = 0, Enabled = false },
                    new AdvancedSetting(SettingType.SpeakerSize){ Name = "扬声器尺寸", Maximum = 10, Value = 4, Enabled = true },
                    new AdvancedSetting(SettingType.BassBoost){ Name = "低音强度", Maximum = 10, Value = 4, Enabled = true },
                    new AdvancedSetting(SettingType.DRC){ Name = "自动音量均衡", Maximum = 10, Value = 1, Enabled = true },
                    new AdvancedSetting(SettingType.Clipper){ Name = "限幅器", Maximum = 10, Value = 3, Enabled = true }
                };
            }

            // Called even when no branch matched, in which case the unchanged AdvancedSettings are
            // sent again.
            MainConfig.SendAdvancedSettings();
        }


    }
}
