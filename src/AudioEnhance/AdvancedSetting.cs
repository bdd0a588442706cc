using AudioEnhance.Helper;

namespace AudioEnhance
{
    /// <summary>
    /// 高级声音设置项
    /// </summary>
    public class AdvancedSetting : ModelBase
    {
        /// <summary>
        /// For XmlSerializer.
        /// </summary>
        public AdvancedSetting()
        {
        }

        public AdvancedSetting(SettingType type)
        {
            Type = type;
        }

        public SettingType Type
        {
            get { return this.GET(() => Type); }
            set { this.SET(() => Type, value); }
        }

        public string Name
        {
            get { return this.GET(() => Name); }
            set { this.SET(() => Name, value); }
        }

        public int Maximum
        {
            get { return this.GET(() => Maximum); }
            set { this.SET(() => Maximum, value); }
        }

        public int Value
        {
            get { return this.GET(() => Value); }
            set { this.SET(() => Value, value); }
        }

        public bool Enabled
        {
            get { return this.GET(() => Enabled); }
            set { this.SET(() => Enabled, value); }
        }
    }
}
