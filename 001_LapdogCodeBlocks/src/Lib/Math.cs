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

        private static CodeBlock divide;

        /// <summary>
        /// Returns null after Unload.
        /// </summary>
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
