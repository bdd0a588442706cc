namespace Common.Helper
{
    /// <summary>
    /// 窗口消息枚举
    /// </summary>
    public enum EnumWindowMessage
    {
        /// <summary>
        /// 在进程之间转移数据
        /// </summary>
        WM_COPYDATA = 0x004A,

        /// <summary>
        /// 窗口菜单（系统菜单）命令
        /// </summary>
        WM_SYSCOMMAND = 0x0112,

        /// <summary>
        /// 恢复最小化窗口
        /// </summary>
        SC_RESTORE = 0xf120,

        /// <summary>
        /// 表明系统的语言亦即键盘布局已经改变
        /// </summary>
        WM_INPUTLANGCHANGE = 0x0051,

        /// <summary>
        /// 表明系统的显示器的分辨率改变了
        /// </summary>
        WM_DISPLAYCHANGE = 0x7E,

        /// <summary>
        /// 表明某个系统参数（如大小、亦即请求改变；wParam为参数标志
        /// </summary>
        WM_SETTINGCHANGE = 0x001A,

        /// <summary>
        /// 表明系统的框架与窗口风格已经改变了
        /// </summary>
        WM_THEMECHANGED = 0x031A,

        /// <summary>
        /// 窗口绘制时触发
        /// </summary>
        WM_PAINT = 0x000F,

        /// <summary>
        /// 表明系统的电源状态已经改变
        /// </summary>
        WM_POWERBROADCAST = 0x0218,

        /// <summary>
        /// 窗口关闭时触发
        /// </summary>
        WM_CLOSE = 0x0010,

        /// <summary>
        /// 键盘按下
        /// </summary>
        WM_KEYDOWN = 0x0100,

        /// <summary>
        /// 键盘释放
        /// </summary>
        WM_KEYUP = 0x101
    }
}
