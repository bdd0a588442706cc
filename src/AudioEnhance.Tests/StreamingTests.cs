using System;
using Xunit;

namespace AudioEnhance.Tests
{
    public class StreamingTests
    {
        [Fact]
        public void LibraryCheckAndVirtualDeviceLookup()
        {
            using (new DataDevice("Speakers|IOA CAS Virtual|Phones"))
            {
                Assert.True(Streaming.CheckLibrary());
                Assert.Equal(1, Streaming.GetRenderDeviceID(false));
            }
            using (new DataDevice("Speakers|Phones"))
            {
                Exception ex = Assert.Throws<Exception>(() => Streaming.GetRenderDeviceID(true));
                Assert.Equal("Device not found.", ex.Message);
            }
        }

        [Fact]
        public void StartStreamingPassesTypeCaptureLatencyRenderLatency()
        {
            using (var device = new DataDevice("Speakers|IOA CAS|Phones", "Mic|IOA CAS Capture"))
            {
                Streaming.Instance.StartStreaming(false, 2, 30, 60);
                Streaming.Instance.StopStreaming();

                Assert.Equal(new[] { "1 257 255 1 30 2 60" }, device.Calls("ClassMethodCall_I4_I20"));
                Assert.Single(device.Calls("FreeClassInstance"));
            }
        }

        [Fact]
        public void StartStreamingFailureFreesTheManagerAndThrows()
        {
            using (var device = new DataDevice("Speakers|IOA CAS", "Mic|IOA CAS Capture"))
            {
                Exception ex = Assert.Throws<Exception>(() => Streaming.Instance.StartStreaming(false, 5, 30, 60));
                Assert.Equal("Start streaming failed.", ex.Message);
                Assert.Equal(new[] { "1" }, device.Calls("FreeClassInstance"));

                // A second stop frees nothing more.
                Streaming.Instance.StopStreaming();
                Assert.Single(device.Calls("FreeClassInstance"));
            }
            using (var device = new DataDevice("Speakers|IOA CAS", "Mic"))
            {
                Exception ex = Assert.Throws<Exception>(() => Streaming.Instance.StartStreaming(false, 0, 30, 60));
                Assert.Equal("Device not found.", ex.Message);
                Assert.Empty(device.Calls("ClassMethodCall_I4_I20"));
            }
        }

        [Fact]
        public void SetSurroundModeClampsToBypassAndVirtual()
        {
            using (var device = new DataDevice())
            {
                Streaming.Instance.SetSurroundMode(-2);
                Streaming.Instance.SetSurroundMode(5);

                Assert.Equal(new[] { "0 7 0", "0 7 1" }, device.Calls("ClassMethodCall_VOID_I4"));
            }
        }

        [Fact]
        public void SetDefaultPlaybackDeviceReachesTheDevice()
        {
            using (var device = new DataDevice())
            {
                Streaming.SetDefaultPlaybackDevice(2);

                Assert.Equal(new[] { "2 0" }, device.Calls("AudioPolicyEntry"));
            }
        }
    }
}
