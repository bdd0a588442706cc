using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace AudioEnhance.Tests
{
    /// <summary>
    /// Points the Data.dll stand-in at a fresh call log and at the given device lists (its own
    /// lists where null), and reads back what reached it.
    /// </summary>
    public sealed class DataDevice : IDisposable
    {
        private readonly string _log = Path.GetTempFileName();

        public DataDevice(string renderDevices = null, string captureDevices = null)
        {
            Environment.SetEnvironmentVariable("DATA_LOG", _log);
            Environment.SetEnvironmentVariable("DATA_RENDER_DEVICES", renderDevices);
            Environment.SetEnvironmentVariable("DATA_CAPTURE_DEVICES", captureDevices);
        }

        /// <summary>
        /// The arguments of each call of that name so far, handles left out: "0 15 2" for
        /// ClassMethodCall_VOID_I4 on the processor with method 15 and value 2.
        /// </summary>
        public string[] Calls(string name)
        {
            return File.ReadAllLines(_log)
                .Where(line => line.StartsWith(name + " "))
                .Select(line => Regex.Replace(line.Substring(name.Length + 1), @" ?(0x[0-9a-f]+|\(nil\))", ""))
                .ToArray();
        }

        public void Clear()
        {
            File.WriteAllText(_log, "");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("DATA_LOG", null);
            Environment.SetEnvironmentVariable("DATA_RENDER_DEVICES", null);
            Environment.SetEnvironmentVariable("DATA_CAPTURE_DEVICES", null);
            File.Delete(_log);
        }
    }
}
