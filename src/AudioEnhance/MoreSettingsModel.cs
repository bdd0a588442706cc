/*
 * Holds the output device and latency settings, and drives the stream and the system default
 * playback device from them. The constructor builds the list of playback device names and skips
 * the device at _VirtualDeviceID. The SelectedDevice setter maps a list position back to a stream
 * device index by name, stores it in the static nOutputDeviceID and restarts streaming on that
 * device. Both static fields are shared by every instance and by App, which also adjusts
 * nOutputDeviceID at startup. DealwithRenderDevice and DealwithRenderDeviceExit switch the system
 * default playback device according to the power state, and the SetdataDelay methods write latency
 * presets into the shared config.
 */
using AudioEnhance.Helper;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;
using System.Diagnostics;

namespace AudioEnhance
{
    public class MoreSettingsModel : ModelBase
    {
        #region -----Public Property-----

        /// <summary>
        /// 可用的播放设备列表
        /// </summary>
        [XmlIgnore]
        public List<string> PlaybackDevices { get; set; }

        /// <summary>
        /// Input and output delays are passed to StartStreaming on each device change, and the
        /// presets below set them in pairs.
        /// </summary>
        public int inputdelay
        {
            get { return this.GET(() => inputdelay); }
            set { this.SET(() => inputdelay, value); }
        }
        public int outputdelay
        {
            get { return this.GET(() => outputdelay); }
            set { this.SET(() => outputdelay, value); }
        }

        /// <summary>
        /// Delay1 to Delay3 mark the active preset; each preset method sets exactly one of them to
        /// true.
        /// </summary>
        public bool Delay1
        {
            get { return this.GET(() => Delay1); }
            set { this.SET(() => Delay1, value); }
        }

        public bool Delay2
        {
            get { return this.GET(() => Delay2); }
            set { this.SET(() => Delay2, value); }
        }

        public bool Delay3
        {
            get { return this.GET(() => Delay3); }
            set { this.SET(() => Delay3, value); }
        }
        public int SelectedDevice
        {
            get
            {
                return this.GET(() => SelectedDevice);
            }
            // value indexes PlaybackDevices, which skips the virtual device and blank names, so it
            // is not a stream device index; the name is matched back to an index below. An index
            // outside the list, such as a stored one for a device since unplugged, ends in the
            // catch and leaves SelectedDevice unchanged.
            set
            {
                //更改输出设备时，及时更改输出，而不必重新点开关
                try
                {
                    string strSelectedDevice = PlaybackDevices[value];
                    // The first compatible device other than the virtual one whose trimmed name is
                    // the selected name wins. If none matches, nOutputDeviceID keeps its previous
                    // value.
                    for (int i = 0; i < Streaming.GetCompatibleRenderDeviceCount(); i++)
                    {
                        string szDevice = Streaming.GetCompatibleRenderDeviceName(i);
                        if (i != _VirtualDeviceID && !string.IsNullOrEmpty(szDevice) && szDevice.Trim() == strSelectedDevice)
                        {
                            nOutputDeviceID = i;
                            break;
                        }
                    }
                    // Streaming restarts on the chosen device with the current delays. The new
                    // selection is stored only if this succeeds, so an exception from
                    // StartStreaming also leaves SelectedDevice unchanged.
                    Streaming.Instance.StartStreaming(false, nOutputDeviceID, inputdelay, outputdelay);
                    this.SET(() => SelectedDevice, value);
                }
                catch (System.Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                    MessageBox.Show("无法在选择的设备上建立音频数据流，请重新选择。",
                        "iSurround - 错误", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }
        #endregion

        #region -----Public Command-----

        /// <summary>
        /// The commands, like PlaybackDevices, are left out of the saved XML.
        /// </summary>
        [XmlIgnore]
        public ICommand RestoreDefaultCommand { get; set; }

        [XmlIgnore]
        public ICommand SetDelay1 { get; set; }

        [XmlIgnore]
        public ICommand SetDelay2 { get; set; }

        [XmlIgnore]
        public ICommand SetDelay3 { get; set; }
        #endregion

        #region -----Public Field-----
        /// <summary>
        /// -1 matches no device index, so nothing is skipped until the constructor reads the
        /// virtual device ID.
        /// </summary>
        public static int _VirtualDeviceID = -1;
        /// <summary>
        /// Stream device index of the chosen output, shared across instances. It starts at 0 and
        /// keeps its value when the name lookup in SelectedDevice finds nothing.
        /// </summary>
        public static int nOutputDeviceID = 0;
        #endregion

        #region -----Constructor-----
        public MoreSettingsModel()
        {
            PlaybackDevices = new List<string>();

            // 先获得_VirtualDeviceID,以便后面插入列表的时候，跳过_VirtualDeviceID
            try
            {
                // Read first so the loop below can skip this index. If the call throws, the
                // previous value is used, which is -1 the first time.
                _VirtualDeviceID = Streaming.GetRenderDeviceID(false);
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }

            // 获得播放设备
            try
            {
                int deviceCount = Streaming.GetCompatibleRenderDeviceCount();
                for (int i = 0; i < deviceCount; i++)
                {
                    if (i == _VirtualDeviceID)
                        continue;
                    string tmpDeviceName = Streaming.GetCompatibleRenderDeviceName(i);
                    // Names are trimmed before storing, matching the trimmed comparison in the
                    // SelectedDevice setter. Because the virtual device and blank names are left
                    // out, list positions drift from device indexes: devices A, virtual, B give
                    // the list A, B, so list position 1 is device 2.
                    if (!string.IsNullOrEmpty(tmpDeviceName.Trim()))
                    {
                        PlaybackDevices.Add(tmpDeviceName.Trim());
                    }
                }

                // Applies the stored output device as the system default as soon as the model is
                // built.
                DealwithRenderDevice(false);
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
            #region -----Command Define-----
            //还原设置
            RestoreDefaultCommand = new AlwaysExecutableCommand(() =>
                                                                             {
                                                                                 ConfigManager.Instance.SetDefaultMainConfig();
                                                                             });
            SetDelay1 = new AlwaysExecutableCommand(() =>
                                                                             {
                                                                                 SetdataDelay1();
                                                                             });
            SetDelay2 = new AlwaysExecutableCommand(() =>
                                                                            {
                                                                                SetdataDelay2();
                                                                             });
            SetDelay3 = new AlwaysExecutableCommand(() =>
                                                                            {
                                                                                SetdataDelay3();
                                                                            });
            #endregion
        }
        #endregion

        #region  -----Public Method-----
        /// <summary>
        /// Each preset applies only while power is on, and it writes to the shared config's
        /// MoreConfig, not necessarily to this instance. The presets are 50/200 here, 30/60 in the
        /// second and 5/10 in the third, each setting its own Delay flag and clearing the other
        /// two.
        /// </summary>
        public static void SetdataDelay1()
        {
            if (ConfigManager.Instance.MainConfig.IsPowerOn)
            {
                ConfigManager.Instance.MoreConfig.inputdelay = 50;
                ConfigManager.Instance.MoreConfig.outputdelay = 200;
                ConfigManager.Instance.MoreConfig.Delay1 = true;
                ConfigManager.Instance.MoreConfig.Delay2 = false;
                ConfigManager.Instance.MoreConfig.Delay3 = false;
            }
        }
        public static void SetdataDelay2()
        {
            if (ConfigManager.Instance.MainConfig.IsPowerOn)
            {
                ConfigManager.Instance.MoreConfig.inputdelay = 30;
                ConfigManager.Instance.MoreConfig.outputdelay = 60;
                ConfigManager.Instance.MoreConfig.Delay1 = false;
                ConfigManager.Instance.MoreConfig.Delay2 = true;
                ConfigManager.Instance.MoreConfig.Delay3 = false;
            }
        }
        public static void SetdataDelay3()
        {
            if (ConfigManager.Instance.MainConfig.IsPowerOn)
            {
                ConfigManager.Instance.MoreConfig.inputdelay = 5;
                ConfigManager.Instance.MoreConfig.outputdelay = 10;
                ConfigManager.Instance.MoreConfig.Delay1 = false;
                ConfigManager.Instance.MoreConfig.Delay2 = false;
                ConfigManager.Instance.MoreConfig.Delay3 = true;
            }
        }
        #endregion

        #region -----Public Method-----

        /// <summary>
        /// 处理设备
        /// </summary>
        /// <param name="value">开启或关闭状态</param>
        public static void DealwithRenderDevice(bool value)
        {
            // 先获取上次用户选择的输出设备名
            // 若合法，输出设备保持不变
            // 否则，设定输出设备名=默认设备名
            if (value)          //开启状态
            {
                // Power on: the ID from GetRenderDeviceID(true) becomes the system default
                // playback device.
                Streaming.SetDefaultPlaybackDevice(Streaming.GetRenderDeviceID(true));
            }
            else                // 关闭状态
            {
                // Off: the stored index is resolved again by name. The first device with the
                // stored device's name wins. An empty name or no match falls back to the raw
                // index.
                string szUserPlaybackDeviceName = Streaming.GetCompatibleRenderDeviceName(nOutputDeviceID);
                if (string.IsNullOrEmpty(szUserPlaybackDeviceName))
                {
                    Streaming.SetDefaultPlaybackDevice(nOutputDeviceID);
                    return;
                }
                int nResultID = -1;
                for (int i = 0; i < Streaming.GetCompatibleRenderDeviceCount(); i++)
                {
                    string szDevice = Streaming.GetCompatibleRenderDeviceName(i);
                    // Names must match exactly, so the lookup lands on the stored index unless an
                    // earlier device has the same name. With devices A, B, A and stored index 2,
                    // the default becomes device 0.
                    if (!string.IsNullOrEmpty(szDevice) && szUserPlaybackDeviceName == szDevice)
                    {
                        nResultID = i;
                        break;
                    }
                }
                if (nResultID < 0)
                {
                    Streaming.SetDefaultPlaybackDevice(nOutputDeviceID);
                    return;
                }
                Streaming.SetDefaultPlaybackDevice(nResultID);
            }
        }
        #endregion
        /// <summary>
        /// 处理程序退出时的设备
        /// </summary>
        /// <param name="value"></param>
        public static void DealwithRenderDeviceExit(bool value)
        {
            // 先获取上次用户选择的输出设备名
            // 若合法，输出设备保持不变
            // 否则，设定输出设备名=默认设备名
            if (value)          //开启状态
            {
                // Runs only while power is on, restoring the user's device by the same name lookup
                // as the off branch of DealwithRenderDevice. With power off, nothing changes.
                string szUserPlaybackDeviceName = Streaming.GetCompatibleRenderDeviceName(nOutputDeviceID);
                if (string.IsNullOrEmpty(szUserPlaybackDeviceName))
                {
                    Streaming.SetDefaultPlaybackDevice(nOutputDeviceID);
                    return;
                }
                int nResultID = -1;
                for (int i = 0; i < Streaming.GetCompatibleRenderDeviceCount(); i++)
                {
                    string szDevice = Streaming.GetCompatibleRenderDeviceName(i);
                    if (!string.IsNullOrEmpty(szDevice) && szUserPlaybackDeviceName == szDevice)
                    {
                        nResultID = i;
                        break;
                    }
                }
                if (nResultID < 0)
                {
                    Streaming.SetDefaultPlaybackDevice(nOutputDeviceID);
                    return;
                }
                Streaming.SetDefaultPlaybackDevice(nResultID);
            }
        }
    }
}
