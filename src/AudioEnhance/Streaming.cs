using System;
using System.Runtime.InteropServices;

#pragma warning disable CA1060 // Move the P/Invoke to the NativeMethods class

namespace AudioEnhance
{
    /// <summary>
    /// 配置工具嵌入式低延迟 SDK，API 封装类
    /// Embedded Low-Latency SDK for Configuration Tool, API wrapper class
    /// </summary>
    public class Streaming
    {
        /// <summary>
        /// 频谱显示数组长度宏定义
        /// Spectrum display array length macro definition
        /// </summary>
        public const int SpectrumLength = 257;

        /// <summary>
        /// 用于从设备列表中查找目标功能性设备名称的子字符串
        /// Substring used to find the target functional device name from the device list
        /// </summary>
        private const string DeviceShortName = "IOA CAS";

        /// <summary>
        /// 注册版本
        /// Register the version
        /// </summary>
        public static void Register()
        {
            InterfaceEntry.RegisterSystem();
        }

        /// <summary>
        /// 反注册版本
        /// Unregister version
        /// </summary>
        public static void Unregister()
        {
            InterfaceEntry.UnregisterSystem();
        }

        /// <summary>
        /// 检查 DLL 入口是否支持Gamestation模式
        /// Check if the library supports Gamestation mode
        /// </summary>
        /// <returns>查询结果 Check result</returns>
        public static bool CheckLibrary()
        {
            try
            {
                // The entry version must be at least EntryVersion. Any exception, such as a
                // missing library or entry point, is reported as false instead of being thrown.
                return InterfaceEntry.QueryEntryVersion() >= InterfaceEntry.EntryVersion;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 获取库版本
        /// Get library version
        /// </summary>
        /// <returns>库版本 Library version</returns>
        public static uint GetLibraryVersion()
        {
            // Unlike CheckLibrary, this call is not guarded, so a missing library surfaces as an
            // exception to the caller.
            return InterfaceEntry.QueryLibraryVersion();
        }

        /// <summary>
        /// 设置系统playback默认设备标识
        /// Set system playback default device indicator
        /// </summary>
        /// <param name="nDeviceID">设备标识 Device ID</param>
        public static void SetDefaultPlaybackDevice(int nDeviceID)
        {
            InterfaceEntry.AudioPolicyEntry(nDeviceID, Constant.SetDefaultPlaybackDevice);
        }

        /// <summary>
        /// 获取 KernelMode 类型的 capture 设备总数
        /// Get the number of KernelMode type capture device
        /// </summary>
        /// <returns>设备总数 Device count</returns>
        public static int GetKernelCaptureDeviceCount()
        {
            // The kernel and compatible count methods pass the same arguments, so each pair
            // returns the same count.
            return InterfaceEntry.QueryDeviceCount(InterfaceEntry.StreamingTypePMME, InterfaceEntry.DeviceTypeCapture);
        }

        /// <summary>
        /// 获取兼容 KernelMode 类型的 capture 设备总数
        /// Get the number of support KernelMode type capture device
        /// </summary>
        /// <returns>设备总数 Device count</returns>
        public static int GetCompatibleCaptureDeviceCount()
        {
            return InterfaceEntry.QueryDeviceCount(InterfaceEntry.StreamingTypePMME, InterfaceEntry.DeviceTypeCapture);
        }

        /// <summary>
        /// 获取 KernelMode 类型的 render 设备总数
        /// Get the number of KernelMode type render device
        /// </summary>
        /// <returns>设备总数 Device count</returns>
        public static int GetKernelRenderDeviceCount()
        {
            return InterfaceEntry.QueryDeviceCount(InterfaceEntry.StreamingTypePMME, InterfaceEntry.DeviceTypeRender);
        }

        /// <summary>
        /// 获取兼容 KernelMode 类型的 render 设备总数
        /// Get the number of support KernelMode type render device
        /// </summary>
        /// <returns>设备总数 Device count</returns>
        public static int GetCompatibleRenderDeviceCount()
        {
            return InterfaceEntry.QueryDeviceCount(InterfaceEntry.StreamingTypePMME, InterfaceEntry.DeviceTypeRender);
        }

        /// <summary>
        /// 获取设备名
        /// Get device name
        /// </summary>
        /// <param name="streamingType">流式传输类型 Streaming type</param>
        /// <param name="deviceType">设备类型 Device type</param>
        /// <param name="index">设备索引 Device index</param>
        /// <returns>设备名 Device name</returns>
        private static string GetDeviceName(int streamingType, int deviceType, int index)
        {
            // The pointer starts at zero so that the finally block has a defined value to free
            // even if AllocHGlobal itself throws.
            IntPtr pszBuffer = IntPtr.Zero;
            try
            {
                // The buffer is 1024 UTF-16 characters of 2 bytes each, 2048 bytes in all. The
                // size passed to the native call is 1024, so it is counted in characters. Changing
                // one value without the other breaks the match.
                pszBuffer = Marshal.AllocHGlobal(1024 * 2);
                int nResult = InterfaceEntry.QueryDeviceName(streamingType, deviceType, (uint)index, pszBuffer, 1024);
                if (nResult != InterfaceEntry.QueryOK)
                {
                    throw new Exception("QueryDeviceName failed.");
                }
                // The name is read up to the first null character, so the native side must
                // terminate it inside the 1024-character buffer.
                return Marshal.PtrToStringUni(pszBuffer);
            }
            catch (Exception)
            {
                // The rethrow keeps the original exception and stack. The buffer is still released
                // by the finally block on both the success and the failure path.
                throw;
            }
            finally
            {
                Marshal.FreeHGlobal(pszBuffer);
            }
        }

        /// <summary>
        /// 获取 KernelMode 类型的 capture 设备名
        /// Get the name of KernelMode type capture device
        /// </summary>
        /// <param name="index">设备索引 Device index</param>
        /// <returns>设备名 Device name</returns>
        public static string GetKernelCaptureDeviceName(int index)
        {
            // The kernel and compatible name methods pass the same arguments, so each pair returns
            // the same name for a given index.
            return GetDeviceName(InterfaceEntry.StreamingTypePMME, InterfaceEntry.DeviceTypeCapture, index);
        }

        /// <summary>
        /// 获取兼容 KernelMode 类型的 capture 设备名
        /// Get the name of support KernelMode type capture device
        /// </summary>
        /// <param name="index">设备索引 Device index</param>
        /// <returns>设备名 Device name</returns>
        public static string GetCompatibleCaptureDeviceName(int index)
        {
            return GetDeviceName(InterfaceEntry.StreamingTypePMME, InterfaceEntry.DeviceTypeCapture, index);
        }

        /// <summary>
        /// 获取 KernelMode 类型的 render 设备名
        /// Get the name of KernelMode type render device
        /// </summary>
        /// <param name="index">设备索引 Device index</param>
        /// <returns>设备名 Device name</returns>
        public static string GetKernelRenderDeviceName(int index)
        {
            return GetDeviceName(InterfaceEntry.StreamingTypePMME, InterfaceEntry.DeviceTypeRender, index);
        }

        /// <summary>
        /// 获取兼容 KernelMode 类型的 render 设备名
        /// Get the name of support KernelMode type render device
        /// </summary>
        /// <param name="index">设备索引 Device index</param>
        /// <returns>设备名字 Device name</returns>
        public static string GetCompatibleRenderDeviceName(int index)
        {
            return GetDeviceName(InterfaceEntry.StreamingTypePMME, InterfaceEntry.DeviceTypeRender, index);
        }

        /// <summary>
        /// These delegates let GetDeviceID share one search loop across the capture and render
        /// lists.
        /// </summary>
        private delegate int GetDeviceCountFunc();
        private delegate string GetDeviceNameFunc(int index);

        private static int GetDeviceID(GetDeviceCountFunc getCount, GetDeviceNameFunc getName)
        {
            // A count of zero or less skips the loop and ends in the "Device not found."
            // exception.
            int deviceCount = getCount();

            // The first index whose name contains DeviceShortName wins. If several devices match,
            // the later ones are never returned. Contains is an ordinal, case-sensitive match.
            for (int i = 0; i < deviceCount; i++)
            {
                try
                {
                    // A name query that throws skips only that index, so one bad entry does not
                    // stop the search.
                    string deviceName = getName(i);

                    //如果设备名称中包含特定的子字符串，则找到目标设备，返回设备ID
                    if (deviceName.Contains(DeviceShortName))
                    {
                        // The returned value is the position in the enumerated list, not a system
                        // identifier. StartStreaming passes it on as the device index.
                        return i;
                    }
                }
                catch (Exception)
                {
                    continue;
                }
            }

            throw new Exception("Device not found.");
        }

        public static int GetCaptureDeviceID(bool bIsKernelMode)
        {
            // Both branches enumerate the same list, because the kernel and compatible helpers
            // query the same streaming type and device type.
            if (bIsKernelMode)
                return GetDeviceID(GetKernelCaptureDeviceCount, GetKernelCaptureDeviceName);
            else
                return GetDeviceID(GetCompatibleCaptureDeviceCount, GetCompatibleCaptureDeviceName);
        }

        public static int GetRenderDeviceID(bool bIsKernelMode)
        {
            if (bIsKernelMode)
                return GetDeviceID(GetKernelRenderDeviceCount, GetKernelRenderDeviceName);
            else
                return GetDeviceID(GetCompatibleRenderDeviceCount, GetCompatibleRenderDeviceName);
        }

        /// <summary>
        /// Streaming 类的单例实例
        /// Singleton instance of the Streaming class
        /// </summary>
        private static Streaming _Streaming = new Streaming();
        /// <summary>
        /// The single instance is created by the static field initializer, so the processor
        /// creation is attempted on first use of the type.
        /// </summary>
        public static Streaming Instance
        {
            get { return _Streaming; }
        }

        /// <summary>
        /// 处理器实例句柄
        /// Processor instance handle
        /// </summary>
        private IntPtr _Processor = IntPtr.Zero;

        /// <summary>
        /// 流管理器实例句柄
        /// StreamingManager instance handle
        /// </summary>
        private IntPtr _StreamingManager = IntPtr.Zero;

        /// <summary>
        /// 频谱指针
        /// IntPtr of spectrum level.
        /// </summary>
        private IntPtr _SpectrumBuffer = IntPtr.Zero;

        /// <summary>
        /// 构造函数，创建 Processor 实例
        /// Constructor, create Processor instance
        /// </summary>
        private Streaming()
        {
            _Processor = IntPtr.Zero;
            _StreamingManager = IntPtr.Zero;
            // The buffer holds SpectrumLength floats of 4 bytes each: 257 × 4 = 1028 bytes. It is
            // allocated once for the life of the singleton and reused by every GetSpectrumAndVU
            // call.
            _SpectrumBuffer = Marshal.AllocHGlobal(SpectrumLength * sizeof(float));

            try
            {
                // Any exception is swallowed here, for example when the native library cannot be
                // loaded. This constructor runs from the static field initializer, so a throw here
                // would make every use of the type fail with a type-initialization error. The
                // handle then stays zero until StartStreaming tries again.
                _Processor = InterfaceEntry.CreateClassInstance(InterfaceEntry.ClassProcessor, IntPtr.Zero);
            }
            catch
            {

            }
        }

        /// <summary>
        /// 析构函数，释放资源
        /// Destructor, release resources
        /// </summary>
        ~Streaming()
        {
            // Native frees are wrapped so that an exception cannot escape on the finalizer thread.
            // The manager is released before the processor it was created from.
            try
            {
                if (_StreamingManager != IntPtr.Zero)
                {
                    InterfaceEntry.FreeClassInstance(InterfaceEntry.ClassStreamingManager, _StreamingManager);
                    _StreamingManager = IntPtr.Zero;
                }

                if (_Processor != IntPtr.Zero)
                {
                    InterfaceEntry.FreeClassInstance(InterfaceEntry.ClassProcessor, _Processor);
                    _Processor = IntPtr.Zero;
                }
            }
            catch
            {

            }

            // This sits outside the try so the spectrum buffer is released even when a native free
            // throws.
            if (_SpectrumBuffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_SpectrumBuffer);
                _SpectrumBuffer = IntPtr.Zero;
            }
        }

        /// <summary>
        /// 开始数据流处理
        /// Start streaming
        /// </summary>
        /// <param name="isKernelMode">是否 KernelMode Whether or not KernelMode</param>
        /// <param name="nDevice">播放设备 Render device</param>
        /// <param name="nCaptureLatency">输入延时级别 Capture latency level</param>
        /// <param name="nRenderLatency">输出延时级别 Render latency level</param>
        public void StartStreaming(bool isKernelMode, int nDevice, int nCaptureLatency, int nRenderLatency)
        {
            // Any running manager is freed first, so calling StartStreaming again does not leak
            // the previous manager handle.
            StopStreaming();

            // The capture index is looked up before the lock and after StopStreaming. If no
            // matching device exists, this throws "Device not found." and streaming stays stopped.
            // isKernelMode is not consulted for this lookup.
            int nCaptureDeviceID = GetCaptureDeviceID(true);

            // All native handle use is serialized on the instance. Instance is public, so any
            // outside code that locks on it contends with these calls. Monitor locks are
            // reentrant, so nested calls on the same thread do not deadlock.
            lock (this)
            {
                // The constructor swallows creation failures and leaves the handle at zero, so
                // creation is retried here. A failure at this point is not caught and reaches the
                // caller.
                if (_Processor == IntPtr.Zero)
                {
                    _Processor = InterfaceEntry.CreateClassInstance(InterfaceEntry.ClassProcessor, IntPtr.Zero);
                }

                // A manager that another thread started since the stop above is freed before it
                // is replaced.
                StopStreaming();

                // The streaming manager is created with the processor handle as its parameter. It
                // must therefore be freed before the processor, which is the order the finalizer
                // follows.
                _StreamingManager = InterfaceEntry.CreateClassInstance(InterfaceEntry.ClassStreamingManager, _Processor);

                // Argument order is streaming type, capture device index, capture latency level,
                // render device index, render latency level. A swap is not caught here, because
                // all five are plain ints.
                int nResult = InterfaceEntry.ClassMethodCall_I4_I20(
                    InterfaceEntry.ClassStreamingManager,
                    _StreamingManager,
                    InterfaceEntry.MethodStartStreaming,
                    InterfaceEntry.StreamingTypePMME,
                    nCaptureDeviceID,
                    nCaptureLatency,
                    nDevice,
                    nRenderLatency);
                // Start success here is StreamingReturnOK, which is 0. The device-name query
                // counts as successful only when it returns QueryOK, which is 1. Do not swap one
                // check for the other when adding calls.
                if (nResult != InterfaceEntry.StreamingReturnOK)
                {
                    // On a failed start the new manager is freed and the field is reset to zero.
                    // The field is then never left holding a manager that did not start, and
                    // StopStreaming and the finalizer will not free it a second time.
                    InterfaceEntry.FreeClassInstance(InterfaceEntry.ClassStreamingManager, _StreamingManager);
                    _StreamingManager = IntPtr.Zero;
                    throw new Exception("Start streaming failed.");
                }
            }
        }

        /// <summary>
        /// 停止数据流处理
        /// Stop streaming
        /// </summary>
        public void StopStreaming()
        {
            lock (this)
            {
                // The zero check makes repeated calls harmless. Resetting the field to zero
                // prevents a double free here and in the finalizer.
                if (_StreamingManager != IntPtr.Zero)
                {
                    InterfaceEntry.FreeClassInstance(InterfaceEntry.ClassStreamingManager, _StreamingManager);
                    _StreamingManager = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// 重置数据流
        /// Reset processor
        /// </summary>
        public void ResetProcessor()
        {
            lock (this)
            {
                // When no processor exists, the reset is skipped silently and no error is raised.
                if (_Processor != IntPtr.Zero)
                {
                    InterfaceEntry.ClassMethodCall_VOID_VOID(
                        InterfaceEntry.ClassProcessor, _Processor, InterfaceEntry.MethodResetProcessor);
                }
            }
        }

        /// <summary>
        /// 启用或禁用系统
        /// Enable/Disable the system
        /// </summary>
        /// <param name="enable">启用或禁用 Enable or disable</param>
        public void EnableSystem(bool enable)
        {
            lock (this)
            {
                // True maps to 1 and false to 0 for the native integer flag. The same mapping is
                // used by the other enable methods.
                InterfaceEntry.ClassMethodCall_VOID_I4(
                    InterfaceEntry.ClassProcessor,
                    _Processor,
                    InterfaceEntry.MethodSetSysEnabled,
                    enable ? 1 : 0);
            }
        }

        /// <summary>
        /// Call when entering the UI page to start the spectrum.
        /// 进入界面使用功能时调用，以开启频谱的使用
        /// </summary>
        public void BeginSpectrum()
        {
            lock (this)
            {
                // As with ResetProcessor, the call is skipped when no processor exists.
                // BeginSpectrum and EndSpectrum are meant to be paired around the page that shows
                // the spectrum.
                if (_Processor != IntPtr.Zero)
                {
                    InterfaceEntry.ClassMethodCall_VOID_VOID(
                    InterfaceEntry.ClassProcessor, _Processor, InterfaceEntry.MethodBeginSpectrum);
                }
            }
        }

        /// <summary>
        /// Call when leaving the UI page to stop the spectrum.
        /// 界面退出功能时调用，以停止频谱的使用
        /// </summary>
        public void EndSpectrum()
        {
            lock (this)
            {
                if (_Processor != IntPtr.Zero)
                {
                    InterfaceEntry.ClassMethodCall_VOID_VOID(
                    InterfaceEntry.ClassProcessor, _Processor, InterfaceEntry.MethodStopSpectrum);
                }
            }
        }

        /// <summary>
        /// 获取声谱和音量电平
        /// Get spectrum and VU levels
        /// </summary>
        /// <param name="spectrums">频谱数组 Spectrum array</param>
        public void GetSpectrumAndVU(ref float[] spectrums)
        {
            lock (this)
            {
                // The capacity is passed as a count of floats, not bytes, and matches the
                // 257-float buffer allocated in the constructor.
                int nResult = InterfaceEntry.ClassMethodCall_I4_HUGE(InterfaceEntry.ClassProcessor, _Processor,
                    InterfaceEntry.MethodGetSpectrum2048AndVU, _SpectrumBuffer, SpectrumLength);

                // Only a result equal to QueryOK (1) is treated as a valid spectrum read.
                if (nResult != InterfaceEntry.QueryOK)
                {
                    throw new Exception("Get spectrum failed.");
                }
                // This copies exactly SpectrumLength (257) floats. The caller's array must be
                // non-null and hold at least 257 elements, otherwise Marshal.Copy throws. Nothing
                // is copied when the native call fails.
                Marshal.Copy(_SpectrumBuffer, spectrums, 0, SpectrumLength);
            }
        }

        /// <summary>
        /// 启用或禁用静音优化
        /// Enable or disable silence optimization
        /// </summary>
        /// <param name="enable">启用或禁用 Enable or disable</param>
        public void EnableSilenceDetection(bool enable)
        {
            lock (this)
            {
                InterfaceEntry.ClassMethodCall_VOID_I4(
                   InterfaceEntry.ClassProcessor,
                   _Processor,
                   InterfaceEntry.MethodEnableSilenceDetection,
                   enable ? 1 : 0);
            }
        }

        /// <summary>
        /// 设置整体音量
        /// Set the overall volume
        /// </summary>
        /// <param name="volume">整体音量 The overall volume</param>
        public void SetOverallVolume(float volume)
        {
            lock (this)
            {
                // The volume is passed through unchanged. Unlike the surround mode, it is not
                // clamped here.
                InterfaceEntry.ClassMethodCall_VOID_F4(
                InterfaceEntry.ClassProcessor,
                _Processor,
                InterfaceEntry.MethodSetOverallVolume,
                volume);
            }
        }

        /// <summary>
        /// 设置环绕声模式
        /// Set the surround mode
        /// </summary>
        /// <param name="mode">环绕声模式 Surround mode</param>
        public void SetSurroundMode(int mode)
        {
            // The mode is clamped into the range from SurroundModeBypass to SurroundModeVirtual, 0
            // to 1. For example, -2 becomes 0 and 5 becomes 1. Out-of-range values never reach the
            // native call.
            if (mode < Constant.SurroundModeBypass)
                mode = Constant.SurroundModeBypass;

            if (mode > Constant.SurroundModeVirtual)
                mode = Constant.SurroundModeVirtual;

            lock (this)
            {
                InterfaceEntry.ClassMethodCall_VOID_I4(
                     InterfaceEntry.ClassProcessor,
                    _Processor,
                    InterfaceEntry.MethodSetSurroundMode,
                    mode);
            }
        }

        /// <summary>
        /// 设置虚拟环绕扬声器角度
        /// Set the virtual surround speaker angle
        /// </summary>
        /// <param name="angles">角度 Angles</param>
        public void SetVirtualSurroundSpeakerAngle(int[] angles)
        {
            lock (this)
            {
                // The array is passed as a pointer with no length. The native side relies on its
                // size, which the binding describes as int[32], and nothing here checks the
                // length.
                InterfaceEntry.ClassMethodCall_VOID_I32(
                     InterfaceEntry.ClassProcessor,
                    _Processor,
                    InterfaceEntry.MethodSetVirtualSurroundSpeakerAngle,
                    angles);
            }
        }

        /// <summary>
        /// 设置虚拟环绕耳间距
        /// Set the virtual surround ear distance.
        /// </summary>
        /// <param name="earDistance">耳间距 Ear distance</param>
        public void SetVirtualSurroundEarDistance(int earDistance)
        {
            lock (this)
            {
                InterfaceEntry.ClassMethodCall_VOID_I4(
                     InterfaceEntry.ClassProcessor,
                    _Processor,
                    InterfaceEntry.MethodSetVirtualSurroundEarDistance,
                    earDistance);
            }
        }

        /// <summary>
        /// 设置虚拟环绕耳朵大小
        /// Set the virtual surround ear size
        /// </summary>
        /// <param name="earSize">耳朵大小 Ear size</param>
        public void SetVirtualSurroundEarSize(int earSize)
        {
            lock (this)
            {
                InterfaceEntry.ClassMethodCall_VOID_I4(
                    InterfaceEntry.ClassProcessor,
                    _Processor,
                    InterfaceEntry.MethodSetVirtualSurroundEarSize,
                    earSize);
            }
        }

        /// <summary>
        /// 启用或禁用均衡器
        /// Enable or Disable Equalizer
        /// </summary>
        /// <param name="enable">启用或禁用 Enable or Disable</param>
        public void SetEqEnabled(bool enable)
        {
            lock (this)
            {
                InterfaceEntry.ClassMethodCall_VOID_I4(
                     InterfaceEntry.ClassProcessor,
                    _Processor,
                    InterfaceEntry.MethodSetEqualizerEnabled,
                    enable ? 1 : 0);
            }
        }

        /// <summary>
        /// 设置均衡器频段值
        /// Set Equalizer Band Value
        /// </summary>
        /// <param name="eqValues">频段值数组 Band Value Array</param>
        public void SetEqualizerBandValue(float[] eqValues)
        {
            lock (this)
            {
                // The band values are passed as a pointer with no length. The binding describes
                // float[40], and the array length is not checked here.
                InterfaceEntry.ClassMethodCall_VOID_F40(
                    InterfaceEntry.ClassProcessor,
                    _Processor,
                    InterfaceEntry.MethodSetEqualizerValue,
                    eqValues);
            }
        }

        /// <summary>
        /// 设置高级设置
        /// Set Advanced Settings
        /// </summary>
        /// <param name="settings">高级设置 Advanced Settings</param>
        public void SetAdvancedSettings(int[] settings)
        {
            lock (this)
            {
                // The settings are passed as a pointer with no length. The binding describes
                // int[48], and the array length is not checked here.
                InterfaceEntry.ClassMethodCall_VOID_I48(
                    InterfaceEntry.ClassProcessor,
                    _Processor,
                    InterfaceEntry.MethodSetSurPara,
                    settings);
            }
        }

        /// <summary>
        /// 设置 DRC 开启或关闭
        /// Set DRC Enable or Disable
        /// </summary>
        /// <param name="enable">启用或禁用 Enable or Disable</param>
        public void SetDRCEnabled(bool enable)
        {
            lock (this)
            {
                InterfaceEntry.ClassMethodCall_VOID_I4(
                InterfaceEntry.ClassProcessor,
                    _Processor,
                    InterfaceEntry.MethodSetDRCEnabled,
                    enable ? 1 : 0);
            }
        }

        /// <summary>
        /// 设置 DRC 级别
        /// Set DRC level
        /// </summary>
        /// <param name="level">DRC 级别 DRC level</param>
        public void SetDRCLevel(int level)
        {
            lock (this)
            {
                InterfaceEntry.ClassMethodCall_VOID_I4(
                    InterfaceEntry.ClassProcessor,
                    _Processor,
                    InterfaceEntry.MethodSetDRCLevel,
                    level);
            }
        }

        /// <summary>
        /// 设置播放设备
        /// Set Playback Device
        /// </summary>
        /// <param name="deviceID">设备 ID Device ID</param>
        public void SetPlaybackDevice(int deviceID)
        {
            lock (this)
            {
                InterfaceEntry.ClassMethodCall_VOID_I4(
                    InterfaceEntry.ClassProcessor,
                    _Processor,
                    InterfaceEntry.MethodSetSurDevice,
                    deviceID);
            }
        }

        /// <summary>
        /// 设置声源类型
        /// Set Sound Source Type
        /// </summary>
        /// <param name="typeID">类型 ID Type ID</param>
        public void SetSoundSourceType(int typeID)
        {
            lock (this)
            {
                InterfaceEntry.ClassMethodCall_VOID_I4(
                    InterfaceEntry.ClassProcessor,
                    _Processor,
                    InterfaceEntry.MethodSetSurType,
                    typeID);
            }
        }

        /// <summary>
        /// 公开的宏定义
        /// Public macro definitions
        /// </summary>
        public class Constant
        {
            /// <summary>
            /// 环绕声模式 - 直通
            /// Surround mode - bypass
            /// </summary>
            public const int SurroundModeBypass = 0;

            /// <summary>
            /// 环绕声模式 - 虚拟环绕
            /// Surround mode - virtual surround
            /// </summary>
            public const int SurroundModeVirtual = 1;

            /// <summary>
            /// 耳间距 - 男性
            /// Ear distance - male
            /// </summary>
            public const int EarDistanceMale = 300;

            /// <summary>
            /// 耳间距 - 女性
            /// Ear distance - female
            /// </summary>
            public const int EarDistanceFemale = 220;

            /// <summary>
            /// 耳朵大小 - 男性
            /// Ear size - male
            /// </summary>
            public const int EarSizeMale = 70;

            /// <summary>
            /// 耳朵大小 - 女性
            /// Ear size - female
            /// </summary>
            public const int EarSizeFemale = 50;

            /// <summary>
            /// 设置默认播放设备
            /// Set default playback device
            /// </summary>
            public const int SetDefaultPlaybackDevice = 0;
        }

        /// <summary>
        /// 嵌入式低延迟 SDK 核心接口入口和一些宏定义
        /// Core interface entry and some macro definitions of Embedded Low-Latency SDK
        /// </summary>
        private class InterfaceEntry
        {
            #region Macro Define

            /// <summary>
            /// 嵌入式低延迟 SDK 入口版本，用于调用者验证入口是否足够用
            /// Entry version of Embedded Low-Latency SDK, used for the caller to verify whether the entry is sufficient
            /// </summary>
            public const uint EntryVersion = 65537;

            /// <summary>
            /// 流式传输类型 - pmme 码
            /// Streaming type - pmme code
            /// </summary>
            public const int StreamingTypePMME = 255;

            /// <summary>
            /// 设备类型 - 录制（输入）
            /// Device type - capture (input)
            /// </summary>
            public const int DeviceTypeCapture = 0;

            /// <summary>
            /// 设备类型 - 播放（输出）
            /// Device type - render (output)
            /// </summary>
            public const int DeviceTypeRender = 1;

            /// <summary>
            /// Processor Class
            /// </summary>
            public const int ClassProcessor = 0;

            /// <summary>
            /// StreamingManager Class
            /// </summary>
            public const int ClassStreamingManager = 1;

            /// <summary>
            /// 重置 dsp 处理器
            /// </summary>
            public const int MethodResetProcessor = 1;

            /// <summary>
            /// 开启或关闭 静音优化
            /// </summary>
            public const int MethodEnableSilenceDetection = 2;

            /// <summary>
            /// 开启频谱
            /// </summary>
            public const int MethodBeginSpectrum = 3;

            /// <summary>
            /// 停止频谱
            /// </summary>
            public const int MethodStopSpectrum = 4;

            /// <summary>
            /// 获取频谱
            /// </summary>
            public const int MethodGetSpectrum2048AndVU = 5;

            /// <summary>
            /// 设置整体音量
            /// </summary>
            public const int MethodSetOverallVolume = 6;

            /// <summary>
            /// 设置环绕声模式
            /// </summary>
            public const int MethodSetSurroundMode = 7;

            /// <summary>
            /// 设置虚拟环绕扬声器角度
            /// </summary>
            public const int MethodSetVirtualSurroundSpeakerAngle = 8;

            /// <summary>
            /// 设置虚拟环绕耳间距
            /// </summary>
            public const int MethodSetVirtualSurroundEarDistance = 9;

            /// <summary>
            /// 设置虚拟环绕耳朵大小
            /// </summary>
            public const int MethodSetVirtualSurroundEarSize = 10;

            /// <summary>
            /// 开启或关闭 均衡器
            /// </summary>
            public const int MethodSetEqualizerEnabled = 11;

            /// <summary>
            /// 设置均衡器数值
            /// </summary>
            public const int MethodSetEqualizerValue = 12;

            /// <summary>
            /// 开启或关闭 DRC
            /// </summary>
            public const int MethodSetDRCEnabled = 13;

            /// <summary>
            /// 设置 DRC 数值
            /// </summary>
            public const int MethodSetDRCLevel = 14;

            /// <summary>
            /// 设置播放设备
            /// </summary>
            public const int MethodSetSurDevice = 15;

            /// <summary>
            /// 设置环绕声类型
            /// </summary>
            public const int MethodSetSurType = 16;

            /// <summary>
            /// 高级设置
            /// </summary>
            public const int MethodSetSurPara = 17;

            /// <summary>
            /// 设置系统使能开关
            /// </summary>
            public const int MethodSetSysEnabled = 18;

            /// <summary>
            /// 开始数据流处理
            /// </summary>
            public const int MethodStartStreaming = 257;

            /// <summary>
            /// 停止数据流处理
            /// </summary>
            public const int MethodStopStreaming = 258;

            /// <summary>
            /// 返回成功
            /// </summary>
            public const int StreamingReturnOK = 0;

            /// <summary>
            /// 无效的处理器句柄
            /// </summary>
            public const int StreamingReturnInvalidProcessor = 1;

            /// <summary>
            /// 无效的仿真类型
            /// </summary>
            public const int StreamingReturnInvalidMode = 2;

            /// <summary>
            /// 内存不足
            /// </summary>
            public const int StreamingReturnMemoryLow = 3;

            /// <summary>
            /// 初始化失败
            /// </summary>
            public const int StreamingReturnInitializeFailed = 4;

            /// <summary>
            /// 启动流对象失败
            /// </summary>
            public const int StreamingReturnStartFailed = 5;

            /// <summary>
            /// 查询成功
            /// </summary>
            public const int QueryOK = 1;

            #endregion

            #region API Define

            /// <summary>
            /// 注册版本
            /// Register the version
            /// </summary>
            [DllImport("Data.dll", CharSet = CharSet.Unicode)]
            public static extern void RegisterSystem();

            /// <summary>
            /// 反注册版本
            /// UnRegister the version
            /// </summary>
            [DllImport("Data.dll", CharSet = CharSet.Unicode)]
            public static extern void UnregisterSystem();

            /// <summary>
            /// 回读属性值，如混响延迟。
            /// Read the property value, such as Reverb Delay.
            /// </summary>
            /// <returns>指定设备的属性数值 Property value of the specified device</returns>
            [DllImport("Data.dll", CharSet = CharSet.Unicode)]
            public static extern int AudioPolicyEntry(int nDeviceID, int nFunction);

            /// <summary>
            /// 获取库版本
            /// Get library version
            /// </summary>
            /// <returns>库版本 Library version</returns>
            [DllImport("Data.dll", CharSet = CharSet.Unicode)]
            public static extern uint QueryLibraryVersion();

            /// <summary>
            /// 获取 DLL 入口版本
            /// Get entry version
            /// </summary>
            /// <returns>DLL 入口版本 Entry version</returns>
            [DllImport("Data.dll", CharSet = CharSet.Unicode)]
            public static extern uint QueryEntryVersion();

            /// <summary>
            /// 获取设备总数
            /// Get the devices count
            /// </summary>
            /// <returns>设备总数 Devices count</returns>
            [DllImport("Data.dll", CharSet = CharSet.Unicode)]
            public static extern int QueryDeviceCount(int nStreamingType, int nDeviceType);

            /// <summary>
            /// 获取设备名
            /// Get device name
            /// </summary>
            /// <returns>设备名 Device name</returns>
            [DllImport("Data.dll", CharSet = CharSet.Unicode)]
            public static extern int QueryDeviceName(int nStreamingType, int nDeviceType, uint nIndex, IntPtr pszNameBuffer, uint uiBufferSize);

            /// <summary>
            /// 创建 C++ 类的实例
            /// Create an instance of a C++ class
            /// </summary>
            /// <returns>实例句柄 The instance handle</returns>
            [DllImport("Data.dll", CharSet = CharSet.Unicode)]
            public static extern IntPtr CreateClassInstance(int nClass, IntPtr pParameter);

            /// <summary>
            /// 释放 C++ 类的实例
            /// Release an instance of a C++ class
            /// </summary>
            [DllImport("Data.dll", CharSet = CharSet.Unicode)]
            public static extern void FreeClassInstance(int nClass, IntPtr pClass);

            /// <summary>
            /// 调用 C++ 类方法 Method != void, Parameter = void
            /// Call an C++ class method Method != void, Parameter = void
            /// </summary>
            [DllImport("Data.dll", CharSet = CharSet.Unicode)]
            public static extern void ClassMethodCall_VOID_VOID(int nClass, IntPtr pClass, int nMethod);

            /// <summary>
            /// 调用 C++ 类方法 Method != void, Parameter === int
            /// Call an C++ class method Method != void, Parameter === int
            /// </summary>
            [DllImport("Data.dll", CharSet = CharSet.Unicode)]
            public static extern void ClassMethodCall_VOID_I4(int nClass, IntPtr pClass, int nMethod, int iParameter);

            /// <summary>
            /// 调用 C++ 类方法 Method != void, Parameter === int[32]
            /// Call an C++ class method Method != void, Parameter === int[32]
            /// </summary>
            [DllImport("Data.dll", CharSet = CharSet.Unicode)]
            public static extern void ClassMethodCall_VOID_I32(int nClass, IntPtr pClass, int nMethod, int[] iaParameter);

            /// <summary>
            /// 调用 C++ 类方法
            /// 方法:  void Method(int *);
            /// 参数:  int[48]
            /// 
            /// Call an C++ class method
            /// Method:  void Method(int *);
            /// Parameter:  int[48]
            /// </summary>
            [DllImport("Data.dll", CharSet = CharSet.Unicode)]
            public static extern void ClassMethodCall_VOID_I48(int nClass, IntPtr pClass, int nMethod, int[] iaParameter);

            /// <summary>
            /// 调用 C++ 类方法
            /// 方法:  void Method(float);
            /// 参数:  float
            ///
            /// Call an C++ class method
            /// Method:  void Method(float);
            /// Parameter:  float
            /// </summary>
            [DllImport("Data.dll", CharSet = CharSet.Unicode)]
            public static extern void ClassMethodCall_VOID_F4(int nClass, IntPtr pClass, int nMethod, float fParameter);

            /// <summary>
            /// 调用 C++ 类方法
            /// 方法:  void Method(float *);
            /// 参数:  float[40]
            /// 
            /// Call an C++ class method
            /// Method:  void Method(float *);
            /// Parameter:  float[40]
            /// </summary>
            [DllImport("Data.dll", CharSet = CharSet.Unicode)]
            public static extern void ClassMethodCall_VOID_F40(int nClass, IntPtr pClass, int nMethod, float[] faParameter);

            /// <summary>
            /// 调用 C++ 类方法
            /// 方法:  int Method(int, int, int, int, int);
            /// 参数:  int, int, int, int, int
            /// 
            /// Call an C++ class method
            /// Method:  int Method(int, int, int, int, int);
            /// Parameter:  int, int, int, int, int
            /// </summary>
            [DllImport("Data.dll", CharSet = CharSet.Unicode)]
            public static extern int ClassMethodCall_I4_I20(int nClass, IntPtr pClass, int nMethod,
                                                            int iParameter1, int iParameter2, int iParameter3, int iParameter4, int iParameter5);

            /// <summary>
            /// 调用 C++ 类方法
            /// 方法:  int Method(float *, uint);
            /// 参数:  float[], uint
            /// 
            /// Call an C++ class method
            /// Method:  int Method(float *, uint);
            /// Parameter:  float[], uint
            /// </summary>
            [DllImport("Data.dll", CharSet = CharSet.Unicode)]
            public static extern int ClassMethodCall_I4_HUGE(int nClass, IntPtr pClass, int nMethod, IntPtr fpParameter1, uint uiParameter2);

            #endregion
        }
    }
}
