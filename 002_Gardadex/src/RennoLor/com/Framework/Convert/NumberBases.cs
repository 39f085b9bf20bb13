using System;

namespace RennoLor.com.Framework.Convert
{
    /// <summary>
    /// Names the number bases by their radix: 2, 8, 10 and 16.
    /// </summary>
    public enum NumberBases
    {
        Binary = 2,
        Octal = 8,
        Decimal = 10,
        Hexadecimal = 16
    }
}
