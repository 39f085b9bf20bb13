using System;
using System.Collections.Generic;
using System.Threading;

namespace Lapdog.CodeBlocks
{
    /// <summary>
    /// Wraps one delegate and runs it once on a queue, the UI thread or the thread pool, then
    /// invokes every chained block with its result.
    /// </summary>
    public class CodeBlock
    {
        #region Members

        /// <summary>
        /// Locked while chaining so a block is either added here or invoked directly, never both
        /// nor neither.
        /// </summary>
        internal List<CodeBlock> nextBlocks = new List<CodeBlock>();

        private object stateLock = new object();
        private BlockState state;
        private BlockConfiguration config;
        private BlockThread thread;
        private Delegate block;
        /// <summary>
        /// Set before the block is enqueued, so the worker sees the caller's input.
        /// </summary>
        private object input;
        private object result;
        /// <summary>
        /// True only for blocks made by NewControlBlock; these run on BlockThread.controlHost.
        /// </summary>
        private bool control;

        public BlockState State
        {
            get
            {
                lock (stateLock) return state;
            }
        }

        /// <summary>
        /// Reads state without stateLock, unlike State.
        /// </summary>
        public bool IsFinished
        {
            get { return state == BlockState.Finished; }
        }

        #endregion

        /// <summary>
        /// Creates a isolated code block.
        /// </summary>
        internal CodeBlock()
        {
        }

        /// <summary>
        /// Creates a new threaded code block around the specified delegate.
        /// </summary>
        /// <param name="block">Delegate that represents this code block.</param>
        public CodeBlock(BasicBlock block)
        {
            config = BlockConfiguration.Basic;
            this.block = block;
            this.state = BlockState.Pending;
        }

        /// <summary>
        /// Creates a new thread code block around the specified delegate.
        /// </summary>
        /// <param name="block">Delegate that represents this code block.</param>
        public CodeBlock(AccessorBlock block)
        {
            config = BlockConfiguration.Accessor;
            this.block = block;
            this.state = BlockState.Pending;
        }

        /// <summary>
        /// Creates a new threaded code block around the specified delegate.
        /// </summary>
        /// <param name="block">Delegate that represents this code block.</param>
        public CodeBlock(ProcedureBlock block)
        {
            config = BlockConfiguration.Procedure;
            this.block = block;
            this.state = BlockState.Pending;
        }

        /// <summary>
        /// Creates a new threaded code block around the specified delegate.
        /// </summary>
        /// <param name="block">Delegate that represents this code block.</param>
        public CodeBlock(FunctionBlock block)
        {
            config = BlockConfiguration.Function;
            this.block = block;
            this.state = BlockState.Pending;
        }

        #region Attach

        /// <summary>
        /// Creates a new bound code block around the specified delegate, using the specified queue.
        /// </summary>
        /// <param name="queue">Queue from which this code block should be executed within.</param>
        /// <param name="command">Delegate that represents this code block.</param>
        internal CodeBlock(BlockThread queue, BasicBlock command)
        {
            config = BlockConfiguration.Basic;
            thread = queue;
            block = command;
            this.state = BlockState.Pending;
        }

        /// <summary>
        /// Creates a new bound code block around the specified delegate, using the specified queue.
        /// </summary>
        /// <param name="queue">Queue from which this code block should be executed within.</param>
        /// <param name="accessor">Delegate that represents this code block.</param>
        internal CodeBlock(BlockThread queue, AccessorBlock accessor)
        {
            config = BlockConfiguration.Accessor;
            thread = queue;
            block = accessor;
            this.state = BlockState.Pending;
        }

        /// <summary>
        /// Creates a new bound code block around the specified delegate, using the specified queue.
        /// </summary>
        /// <param name="queue">Queue from which this code block should be executed within.</param>
        /// <param name="procedure">Delegate that represents this code block.</param>
        internal CodeBlock(BlockThread queue, ProcedureBlock procedure)
        {
            config = BlockConfiguration.Procedure;
            thread = queue;
            block = procedure;
            this.state = BlockState.Pending;
        }

        /// <summary>
        /// Creates a new bound code block around the specified delegate, using the specified queue.
        /// </summary>
        /// <param name="queue">Queue from which this code block should be executed within.</param>
        /// <param name="function">Delegate that represents this code block.</param>
        internal CodeBlock(BlockThread queue, FunctionBlock function)
        {
            config = BlockConfiguration.Function;
            thread = queue;
            block = function;
            this.state = BlockState.Pending;
        }

        #endregion

        #region Next

        /// <summary>
        /// Add a delegate to be invoked after this block has executed.
        /// </summary>
        /// <param name="nextBlock">The next block to be invoked.</param>
        /// <returns>A reference to the next block.</returns>
        public CodeBlock AddNext(CodeBlock nextBlock)
        {
            lock(nextBlocks) 
            {
                BlockState state;
                // Both locks are taken in the order nextBlocks then stateLock, the same nesting
                // used elsewhere.
                lock(stateLock) 
                {
                    state = this.state;
                }
                // A block already finished will never walk nextBlocks again, so the new block is
                // started immediately with the stored result.
                if ( state == BlockState.Finished )
                    nextBlock.Invoke(result);
                else
                    nextBlocks.Add(nextBlock);
            }
            return nextBlock;
        }

        #endregion

        /// <summary>
        /// Executes the code within the <see cref="CodeBlock"/>.
        /// </summary>
        /// <param name="input">The input delegate parameter.</param>
        /// <param name="nextBlock">The next block to run after this has finished.</param>
        /// <returns>A reference to the same CodeBlock object after it has been changed.</returns>
        public CodeBlock Invoke(object input, CodeBlock nextBlock)
        {
            lock (stateLock)
            {
                // State moves Pending, Queued, Executing, Finished; calling Invoke again resets it
                // to Queued and runs the delegate a second time.
                this.state = BlockState.Queued;
            }
            this.input = input;
            if (nextBlock != null)
                AddNext(nextBlock);
            // A bound queue takes priority over the control flag; blocks from NewControlBlock
            // always have a null thread.
            if (thread != null)
                thread.Enqueue(this);
            else if (control)
            {
                // BeginInvoke marshals ControlInvoker onto the control's UI thread; the null
                // element fills its single stateInfo parameter.
                IAsyncResult async = BlockThread.controlHost.BeginInvoke((ControlInvokerDelegate)ControlInvoker, new object[] { null });
                AsyncCallback manager = new AsyncCallback(ControlInvokerManager);
                // EndInvoke must still be called on the control, so a second asynchronous delegate
                // waits for it off the calling thread, and its own callback ends that wait.
                manager.BeginInvoke(async, new AsyncCallback(ControlInvokerCallback), manager);
            }
            else
                ThreadPool.QueueUserWorkItem(ControlInvoker);
            return this;
        }

        public CodeBlock Invoke()
        {
            return Invoke(null, null);
        }

        public CodeBlock Invoke(CodeBlock nextBlock)
        {
            return Invoke(null, nextBlock);
        }

        public CodeBlock Invoke(object input)
        {
            return Invoke(input, null);
        }

        public void Abort() 
        {
            lock(stateLock) 
            {
                // Only a block running on a bound queue can be reset; pool and UI blocks keep
                // running. The reset block goes back to Pending and its chained blocks are not run.
                if ( state == BlockState.Executing && thread != null )
                {
                    thread.Reset();
                    state = BlockState.Pending;
                }
            }
        }

        #region Private

        /// <summary>
        /// Runs the delegate on the current thread; accessor and function results are kept, basic
        /// and procedure blocks yield null.
        /// </summary>
        internal object InvokeInternal()
        {
            object result = null;
            lock (stateLock)
            {
                state = BlockState.Executing;
            }
            try
            {
                switch (config)
                {
                    case BlockConfiguration.Basic:
                        ((BasicBlock) block)();
                        break;
                    case BlockConfiguration.Accessor:
                        result = ((AccessorBlock) block)();
                        break;
                    case BlockConfiguration.Procedure:
                        ((ProcedureBlock) block)(input);
                        break;
                    case BlockConfiguration.Function:
                        result = ((FunctionBlock) block)(input);
                        break;
                }
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception x)
            {
                // A block whose delegate throws goes back to Pending, never Finished, and its error
                // is raised on the UI thread, where the program's handler shows it.
                lock (stateLock)
                {
                    state = BlockState.Pending;
                }
                BlockThread.controlHost.BeginInvoke((System.Windows.Forms.MethodInvoker)delegate { System.Windows.Forms.Application.OnThreadException(x); });
                throw;
            }
            // Stored before Finished is published, so AddNext reading Finished sees this result.
            this.result = result;
            lock (stateLock)
            {
                state = BlockState.Finished;
            }
            return result;
        }

        private void ControlInvoker(object stateInfo)
        {
            object result;
            try
            {
                result = InvokeInternal();
            }
            catch
            {
                // InvokeInternal has reported the error; no chained block runs.
                return;
            }
            // Holding the lock during the loop makes AddNext wait until all chained blocks have
            // been started.
            lock (nextBlocks)
            {
                foreach (CodeBlock next in nextBlocks)
                {
                    // Each follow-up receives this block's output as input and runs on its own
                    // target.
                    next.Invoke(result);
                }
            }
        }

        private void ControlInvokerManager(IAsyncResult async) 
        {
            try 
            {
                // InvokeInternal reports a block's errors, so nothing is left to surface here.
                BlockThread.controlHost.EndInvoke(async);
            }
            catch { }
        }

        private void ControlInvokerCallback(IAsyncResult async) 
        {
            try 
            {
                // The manager delegate was passed as the state object so it can be ended here.
                AsyncCallback callback = (AsyncCallback) async.AsyncState;
                callback.EndInvoke(async);
            }
            catch { }
        }

        #endregion

        /// <summary>
        /// Builds a block that always runs on the UI thread via BlockThread.controlHost.
        /// </summary>
        public static CodeBlock NewControlBlock(BasicBlock block) 
        {
            CodeBlock blk = new CodeBlock();
            blk.config = BlockConfiguration.Basic;
            blk.block = block;
            blk.state = BlockState.Pending;
            blk.thread = null;
            blk.control = true;
            return blk;
        }

        public static CodeBlock NewControlBlock(ProcedureBlock block) 
        {
            CodeBlock blk = new CodeBlock();
            blk.config = BlockConfiguration.Procedure;
            blk.block = block;
            blk.state = BlockState.Pending;
            blk.thread = null;
            blk.control = true;
            return blk;
        }
    }
}
