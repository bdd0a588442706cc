namespace AudioEnhance
{
    /// <summary>
    /// 均衡器预设
    /// </summary>
    public class EQProfile
    {
        /// <summary>
        /// For XmlSerializer; LoadConfig marks the profiles it reads as Initialized.
        /// </summary>
        public EQProfile()
        {
        }

        public EQProfile(string name, float[] bandValues, bool isCustom)
        {
            Name = name;
            BandValues = bandValues;
            IsCustom = isCustom;
            Initialized = true;
        }

        public string Name { get; set; }

        /// <summary>
        /// 十个频段值
        /// </summary>
        public float[] BandValues { get; set; }

        /// <summary>
        /// 自定义预设
        /// </summary>
        public bool IsCustom { get; set; }

        public bool Initialized { get; set; }
    }
}
