namespace Common.Helper
{
    /// <summary>
    /// HWND定义
    /// </summary>
    public enum HWndPos
    {
        /// <summary>
        /// 取消强制窗体们置顶
        /// </summary>
        HWND_NOTTOPMOST = -2,       
        /// <summary>
        /// 强制窗体置顶
        /// </summary>
        HWND_TOPMOST = -1,          
        /// <summary>
        /// 顶部
        /// </summary>
        HWND_TOP = 0,              
        /// <summary>
        /// 底部
        /// </summary>
        HWND_BOTTOM = 1            
    }
}
