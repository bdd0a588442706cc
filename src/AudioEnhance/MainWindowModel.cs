using AudioEnhance.Helper;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Xml.Serialization;

namespace AudioEnhance
{
    /// <summary>
    /// 主窗口设置模型. ConfigManager fills it while Initialized is false and sets Initialized last;
    /// the setters pass their values to the processor only while Initialized is true.
    /// </summary>
    public class MainWindowModel : ModelBase
    {
        #region -----Public Property-----

        public bool Initialized
        {
            get { return this.GET(() => Initialized); }
            set
            {
                this.SET(() => Initialized, value);
                // XmlSerializer may fill the list after its setter ran, so its items are hooked
                // here as well.
                HookAdvancedSettings();
            }
        }

        public bool IsPowerOn
        {
            get { return this.GET(() => IsPowerOn); }
            set
            {
                this.SET(() => IsPowerOn, value);
                if (Initialized)
                {
                    MoreSettingsModel.DealwithRenderDevice(value);
                }
            }
        }

        public int SelectedPlaybackDevice
        {
            get { return this.GET(() => SelectedPlaybackDevice); }
            set
            {
                this.SET(() => SelectedPlaybackDevice, value);
                if (Initialized)
                {
                    Streaming.Instance.SetPlaybackDevice(value);
                }
            }
        }

        public int SelectedAudioSourceType
        {
            get { return this.GET(() => SelectedAudioSourceType); }
            set
            {
                this.SET(() => SelectedAudioSourceType, value);
                if (Initialized)
                {
                    Streaming.Instance.SetSoundSourceType(value);
                }
            }
        }

        public bool EQEnabled
        {
            get { return this.GET(() => EQEnabled); }
            set
            {
                this.SET(() => EQEnabled, value);
                if (Initialized)
                {
                    Streaming.Instance.SetEqEnabled(value);
                }
            }
        }

        public bool FreEnabled
        {
            get { return this.GET(() => FreEnabled); }
            set { this.SET(() => FreEnabled, value); }
        }

        public List<EQProfile> EQProfiles
        {
            get { return this.GET(() => EQProfiles); }
            set { this.SET(() => EQProfiles, value); }
        }

        public int SelectedEQProfile
        {
            get { return this.GET(() => SelectedEQProfile); }
            set
            {
                this.SET(() => SelectedEQProfile, value);
                if (Initialized)
                {
                    Streaming.Instance.SetEqualizerBandValue(EQProfiles[value].BandValues);
                }
            }
        }

        public List<AdvancedSetting> AdvancedSettings
        {
            get { return this.GET(() => AdvancedSettings); }
            set
            {
                this.SET(() => AdvancedSettings, value);
                HookAdvancedSettings();
            }
        }

        public int Advan
        {
            get { return this.GET(() => Advan); }
            set { this.SET(() => Advan, value); }
        }

        public int Advan_user
        {
            get { return this.GET(() => Advan_user); }
            set { this.SET(() => Advan_user, value); }
        }

        /// <summary>
        /// 主窗口可见性, window state that is not saved.
        /// </summary>
        [XmlIgnore]
        public Visibility MainWindowVisibility
        {
            get { return this.GET(() => MainWindowVisibility); }
            set { this.SET(() => MainWindowVisibility, value); }
        }
        #endregion

        #region -----Public Method-----

        /// <summary>
        /// 发送高级设置: the first six entries as [enabled, value] pairs, as ConfigManager sends
        /// them.
        /// </summary>
        public void SendAdvancedSettings()
        {
            int[] advanSettings = new int[12];
            for (int i = 0; i < 6; i++)
            {
                advanSettings[i * 2] = AdvancedSettings[i].Enabled ? 1 : 0;
                advanSettings[i * 2 + 1] = AdvancedSettings[i].Value;
            }
            Streaming.Instance.SetAdvancedSettings(advanSettings);
        }
        #endregion

        #region -----Private Method-----

        private void HookAdvancedSettings()
        {
            if (AdvancedSettings == null)
            {
                return;
            }
            foreach (AdvancedSetting setting in AdvancedSettings)
            {
                setting.PropertyChanged -= AdvancedSettingChanged;
                setting.PropertyChanged += AdvancedSettingChanged;
            }
        }

        private void AdvancedSettingChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Initialized && (e.PropertyName == "Value" || e.PropertyName == "Enabled"))
            {
                SendAdvancedSettings();
            }
        }
        #endregion
    }
}
