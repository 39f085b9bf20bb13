/*
 * Runs CodeBlock work one item at a time on a single background worker thread. Blocks reach the
 * worker through Enqueue, which adds them to a shared queue and pulses its monitor. The worker
 * takes each block, calls InvokeInternal, then passes the result to every block in that block's
 * nextBlocks list through Invoke. The queue object is both the lock and the signal for the
 * disposed flag, and construction and Reset wait on it until the worker has started.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Lapdog.CodeBlocks
{
    public class BlockThread : System.ComponentModel.IComponent, IDisposable
    {
        internal static Form controlHost = new Form();

        private Thread thread = null;
        private Queue<CodeBlock> queue;

        private string name = null;
        public bool IsDisposed { get { return disposed; } }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        static BlockThread()
        {
            // Reading Handle makes the hidden form create its window handle on the thread that
            // first uses this class.
            IntPtr handle = controlHost.Handle;
        }
        public BlockThread()
        {
            Init();
        }
        public BlockThread(string name)
        {
            this.name = name;
            this.Init();
        }
        public BlockThread(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            this.Init();
        }
        ~BlockThread()
        {
            this.Dispose(false);
        }
        private void Init()
        {
            thread = new Thread(ThreadProc);
            thread.IsBackground = true;
            queue = new Queue<CodeBlock>(10);

            // Start runs while this thread holds the lock, and Wait releases it. The worker's
            // first pulse therefore cannot arrive before Wait begins, so Init returns only once
            // the worker is running.
            lock (queue)
            {
                thread.Start();
                Monitor.Wait(queue);
            }
        }


        #region Implementation of IDisposable
        private bool disposed = false;
        /// <summary>
        /// Called from the finalizer with false, this does nothing. With true, it sets the flag and
        /// pulses under the lock, so an idle worker wakes and leaves its loop. Blocks still queued
        /// are not run.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (disposing)
            {
                lock (queue)
                {
                    disposed = true;
                    Monitor.Pulse(queue);
                    System.GC.SuppressFinalize(this);
                }
                if (Disposed != null) Disposed(this, System.EventArgs.Empty);
            }
        }
        #endregion

        public virtual CodeBlock New(BasicBlock command)
        {
            return new CodeBlock(this, command);
        }
        public virtual CodeBlock New(AccessorBlock accessor)
        {
            return new CodeBlock(this, accessor);
        }
        public virtual CodeBlock New(ProcedureBlock procedure)
        {
            return new CodeBlock(this, procedure);
        }
        public virtual CodeBlock New(FunctionBlock function)
        {
            return new CodeBlock(this, function);
        }


        public void Abort()
        {
            lock (this.queue)
            {
                thread.Abort();
            }
        }

        /// <summary>
        /// Swaps in a fresh worker thread and aborts the old one, then waits for the new worker's
        /// start pulse as Init does. The queue keeps its contents.
        /// </summary>
        public void Reset()
        {
            lock (this.queue)
            {
                disposed = true;
                Monitor.Pulse(queue);
                Thread.Sleep(100);
                disposed = false;
                thread.Abort();
                thread = new Thread(ThreadProc);
                thread.IsBackground = true;
                thread.Start();
                Monitor.Wait(queue);
            }
        }

        protected void ThreadProc()
        {
            lock (queue)
            {
                // Releases the constructor or Reset, which is blocked in Monitor.Wait.
                Monitor.Pulse(queue);
            }

            while (true)
            {
                CodeBlock block;

                //Get the Lock to process the Event Queue
                lock (queue)
                {
                    if (disposed) break;
                    if (queue.Count > 0) block = queue.Dequeue();
                    else
                    {
                        // An empty queue waits for a pulse from Enqueue or Dispose, so disposed is
                        // checked again after waking.
                        Monitor.Wait(queue);
                        if (disposed) break;
                        block = queue.Dequeue();
                    }
                }

                object blockReturn;
                try
                {
                    blockReturn = block.InvokeInternal();
                }
                catch
                {
                    // InvokeInternal has reported the error; a failed block hands on nothing and
                    // the worker goes on with the queue.
                    continue;
                }
                // The nextBlocks lock is held while the result is passed to each follower.
                lock (block.nextBlocks)
                {
                    foreach (CodeBlock next in block.nextBlocks) next.Invoke(blockReturn);
                }
                block = null;
            }
        }

        internal void Enqueue(CodeBlock block)
        {
            lock (queue)
            {
                // After disposal, new blocks are dropped without notice.
                if (disposed) return;
                queue.Enqueue(block);
                Monitor.Pulse(queue);
            }
        }

        #region IDisposable Members
        public event System.EventHandler Disposed;
        #endregion

        #region IComponent Members
        private System.ComponentModel.ISite site = null;
        public System.ComponentModel.ISite Site
        {
            get { return site; }
            set { site = value; }
        }
        public void Dispose()
        {
            // Repeat calls through this overload do nothing, so Disposed is raised only once by
            // them.
            if (disposed) return;
            this.Dispose(true);
        }
        #endregion
    }
}
