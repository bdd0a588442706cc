namespace Common.Helper
{
    /// <summary>
    /// HWND定义
    /// Values match the Win32 SetWindowPos hWndInsertAfter constants, so renumbering them would
    /// give a different stacking position once cast to a handle.
    /// </summary>
    public enum HWndPos
    {
        /// <summary>
        /// 取消强制窗体们置顶
        /// The value indicating that app window will be at normal level,which will be below all of topmost windows.
        /// </summary>
        HWND_NOTTOPMOST = -2,       
        /// <summary>
        /// 强制窗体置顶
        /// The value indicating that app window will be above all of the non-topmost windows. 
        /// It is also called as 'alwaysonTop' .
        /// </summary>
        HWND_TOPMOST = -1,          
        /// <summary>
        /// 顶部
        /// Places the non-topmost window at the top of the non-topmost group.
        /// </summary>
        HWND_TOP = 0,              
        /// <summary>
        /// 底部
        /// Places the window at the bottom of the non-topmost group.
        /// </summary>
        HWND_BOTTOM = 1            
    }
}
