using System;
using System.Threading;
using System.Windows.Forms;
using Lapdog.CodeBlocks;

namespace Gardadex.Tests
{
    /// <summary>
    /// One UI thread with a message loop, as the program's start has; it is the first to touch
    /// BlockThread, so control blocks run on it. Message boxes shown on it are closed at once and
    /// their captions kept in Dismissed.
    /// </summary>
    public static class UiHost
    {
        private static Control invoker;
        public static readonly System.Collections.Generic.List<string> Dismissed = new System.Collections.Generic.List<string>();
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
                        System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer();
                        closer.Interval = 200;
                        closer.Tick += delegate
                        {
                            foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
                                if (form.GetType().Name == "MessageBoxForm")
                                {
                                    lock (Dismissed) Dismissed.Add(form.Text);
                                    form.Close();
                                }
                        };
                        closer.Start();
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
