using System;

namespace RennoLor.com.Framework.Convert
{
    /// <summary>
    /// The digits a converter reads and writes.
    /// </summary>
    public enum NumberingSchemes
    {
        /// <summary>
        /// 0 to 9, then A to Z.
        /// </summary>
        ZeroToZ
    }
}
