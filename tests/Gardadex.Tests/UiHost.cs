using System;
using System.Threading;
using System.Windows.Forms;
using Lapdog.CodeBlocks;

namespace Gardadex.Tests
{
    /// <summary>
    /// One UI thread with a message loop, as the program's start has; it is the first to touch
    /// BlockThread, so control blocks run on it.
    /// </summary>
    public static class UiHost
    {
        private static Control invoker;
        public static Thread Thread;

        public static void Run(Action action)
        {
            lock (typeof(UiHost))
            {
                if (invoker == null)
                {
                    ManualResetEvent ready = new ManualResetEvent(false);
                    Thread = new Thread(delegate()
                    {
                        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BlockThread).TypeHandle);
                        invoker = new Control();
                        IntPtr handle = invoker.Handle;
                        ready.Set();
                        Application.Run();
                    });
                    Thread.IsBackground = true;
                    Thread.SetApartmentState(ApartmentState.STA);
                    Thread.Start();
                    ready.WaitOne();
                }
            }
            invoker.Invoke(action);
        }

        public static bool WaitFor(Func<bool> condition)
        {
            return SpinWait.SpinUntil(condition, 10000);
        }
    }
}
