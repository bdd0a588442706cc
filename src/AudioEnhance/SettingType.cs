namespace AudioEnhance
{
    /// <summary>
    /// 声音设置类别
    /// </summary>
    public enum SettingType
    {
        /// <summary>
        /// 对话节目增强
        /// </summary>
        DialogueEnhance = 0,

        /// <summary>
        /// 声场宽度
        /// </summary>
        SoundFieldWidth = 1,

        /// <summary>
        /// 房间模拟
        /// </summary>
        RoomSimulation = 2,

        /// <summary>
        /// 群组定位
        /// </summary>
        SoundPosition = 3,

        /// <summary>
        /// 扬声器大小
        /// </summary>
        SpeakerSize = 4,

        /// <summary>
        /// 低音增强
        /// </summary>
        BassBoost = 5,

        /// <summary>
        /// 动态音量
        /// </summary>
        DRC = 6,

        /// <summary>
        /// 适合带宽
        /// </summary>
        Clipper = 7
    }
}
