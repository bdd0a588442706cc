using System.Collections.Generic;
using Xunit;

namespace AudioEnhance.Tests
{
    public class ModelBaseTests
    {
        [Fact]
        public void PropertyChangedNamesTheChangedProperty()
        {
            var setting = new AdvancedSetting(SettingType.BassBoost);
            var changed = new List<string>();
            setting.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            setting.Value = 4;
            setting.Enabled = true;

            Assert.Equal(new[] { "Value", "Enabled" }, changed);
            Assert.Equal(4, setting.Value);
        }
    }
}
