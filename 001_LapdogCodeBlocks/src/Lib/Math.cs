/*
 * Keeps one shared Divide block, built once, whose input is a two-element array converted to
 * doubles and divided; Unload nulls it under the class lock.
 */
using System;

namespace Lapdog.CodeBlocks.Lib
{
    public static class Math
    {
        private static object classLock = new object();

        public static void Unload() 
        {
            lock (classLock)
            {
                divide = null;
            }
        }

        #region Divide

        /// <summary>
        /// Example: input {7, 2} yields 3.5.
        /// </summary>
        private static CodeBlock divide = new CodeBlock(delegate(object input) { object[] pair = (object[])input; return Convert.ToDouble(pair[0]) / Convert.ToDouble(pair[1]); });

        public static CodeBlock Divide
        {
            get 
            {
            lock (classLock)
                return divide;
           }
        }
        #endregion
    }
}
