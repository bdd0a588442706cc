using Common.Helper;
using System.IO;
using System.Linq;
using Xunit;

namespace AudioEnhance.Tests
{
    public class SerializerHelperTests
    {
        [Fact]
        public void MainWindowModelRoundTrip()
        {
            using (new DataDevice())
            {
                MainWindowModel model = MainWindowModelTests.PresetModel();
                model.SelectedPlaybackDevice = 2;
                string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "MainConfig.xml");

                Assert.True(SerializerHelper.Serialize(model, path));
                MainWindowModel read = SerializerHelper.DeSerialize<MainWindowModel>(path);
                Directory.Delete(Path.GetDirectoryName(path), true);

                Assert.Equal(2, read.SelectedPlaybackDevice);
                Assert.Equal(7, read.SelectedEQProfile);
                Assert.Equal(model.EQProfiles.Select(p => p.Name), read.EQProfiles.Select(p => p.Name));
                Assert.Equal(model.EQProfiles[3].BandValues, read.EQProfiles[3].BandValues);
                Assert.True(read.EQProfiles[7].IsCustom);
                Assert.Equal(model.AdvancedSettings.Select(s => new { s.Type, s.Name, s.Maximum, s.Value, s.Enabled }),
                    read.AdvancedSettings.Select(s => new { s.Type, s.Name, s.Maximum, s.Value, s.Enabled }));
            }
        }

        [Fact]
        public void SerializeWritesToAPlainFileName()
        {
            string path = Path.GetRandomFileName();

            Assert.True(SerializerHelper.Serialize(new EQProfile(), path));
            Assert.True(File.Exists(path));
            File.Delete(path);
        }

        [Fact]
        public void DeSerializeGivesNullForAMissingFileAndForADoctype()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<?xml version=\"1.0\"?><!DOCTYPE MainWindowModel []><MainWindowModel />");

            Assert.Null(SerializerHelper.DeSerialize<MainWindowModel>(path));
            File.Delete(path);
            Assert.Null(SerializerHelper.DeSerialize<MainWindowModel>(path));
        }
    }
}
