using System;

namespace AudioEnhance
{
    /// <summary>
    /// 核心库异常
    /// </summary>
    public class AEDllException : Exception
    {
    }
}
