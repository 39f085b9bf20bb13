/*
 * Tests of the Lapdog.CodeBlocks runtime. They check how a CodeBlock runs: on its BlockThread
 * queue, on the UI thread or on the thread pool. They check how results pass to follow-on blocks
 * added with AddNext, how a failure goes to Application.ThreadException, and how Abort and Dispose
 * affect a queue. Each test first makes sure the UI host thread exists, because control blocks and
 * error reports run there, and then polls with WaitFor until the blocks it started are done.
 */
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Lapdog.CodeBlocks;
using Xunit;

namespace Gardadex.Tests
{
    public class CodeBlocksTests
    {
        [Fact]
        public void QueueBlockRunsOnItsThreadAndHandsOnItsResultInOrder()
        {
            // The empty Run is only there to make sure the UI host thread exists before any block
            // is created.
            UiHost.Run(delegate { });
            BlockThread queue = new BlockThread("test");
            int queueThread = 0;
            List<object> seen = new List<object>();
            // The first block doubles its input, so Invoke(21) hands 42 to both follow-on blocks,
            // which run in the order they were added, giving "a42" then "b42".
            CodeBlock first = queue.New(delegate(object input) { queueThread = Thread.CurrentThread.ManagedThreadId; return (int)input * 2; });
            first.AddNext(queue.New(delegate(object input) { lock (seen) seen.Add("a" + input); }));
            first.AddNext(queue.New(delegate(object input) { lock (seen) seen.Add("b" + input); }));
            first.Invoke(21);
            Assert.True(UiHost.WaitFor(() => { lock (seen) return seen.Count == 2; }));
            Assert.Equal(new object[] { "a42", "b42" }, seen.ToArray());
            Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, queueThread);
            // A follow-on block added after the first block has finished still runs, and it
            // receives the stored result 42.
            first.AddNext(queue.New(delegate(object input) { lock (seen) seen.Add("late" + input); }));
            Assert.True(UiHost.WaitFor(() => { lock (seen) return seen.Count == 3; }));
            Assert.Equal("late42", seen[2]);
            queue.Dispose();
        }

        [Fact]
        public void ControlBlockRunsOnTheUiThreadAndPlainBlockOnThePool()
        {
            UiHost.Run(delegate { });
            Thread ranOn = null;
            CodeBlock control = CodeBlock.NewControlBlock(delegate() { ranOn = Thread.CurrentThread; }).Invoke();
            Assert.True(UiHost.WaitFor(() => control.IsFinished));
            Assert.Same(UiHost.Thread, ranOn);
            bool pool = false;
            CodeBlock plain = new CodeBlock(delegate() { pool = Thread.CurrentThread.IsThreadPoolThread; }).Invoke();
            Assert.True(UiHost.WaitFor(() => plain.IsFinished));
            Assert.True(pool);
        }

        [Fact]
        public void AFailingBlockIsReportedOnTheUiThreadAndNeitherFinishesNorStopsItsQueue()
        {
            List<string> reported = new List<string>();
            // Each report is the message followed by whether it arrived on the UI thread, so a
            // queue failure reported there reads "queueTrue".
            ThreadExceptionEventHandler handler = delegate(object sender, ThreadExceptionEventArgs e) { lock (reported) reported.Add(e.Exception.Message + (Thread.CurrentThread == UiHost.Thread)); };
            UiHost.Run(delegate { Application.ThreadException += handler; });
            try
            {
                BlockThread queue = new BlockThread();
                bool chained = false;
                CodeBlock failing = queue.New((BasicBlock)delegate() { throw new System.InvalidOperationException("queue"); });
                // The block chained to the failing one must never run, and the "after" block
                // finishing shows that the queue keeps going after the exception.
                failing.Invoke(new CodeBlock(delegate() { chained = true; }));
                CodeBlock after = queue.New(delegate() { }).Invoke();
                Assert.True(UiHost.WaitFor(() => after.IsFinished));
                CodeBlock control = CodeBlock.NewControlBlock((BasicBlock)delegate() { throw new System.InvalidOperationException("control"); }).Invoke();
                Assert.True(UiHost.WaitFor(() => { lock (reported) return reported.Count == 2; }));
                Assert.Equal(new[] { "queueTrue", "controlTrue" }, reported.ToArray());
                // A block that threw is left Pending rather than Finished, whether it ran on a
                // queue or as a control block.
                Assert.Equal(BlockState.Pending, failing.State);
                Assert.Equal(BlockState.Pending, control.State);
                Assert.False(chained);
                queue.Dispose();
            }
            finally
            {
                UiHost.Run(delegate { Application.ThreadException -= handler; });
            }
        }

        [Fact]
        public void AnAbortedQueueBlockGoesBackToPendingAndTheQueueRunsTheNextBlock()
        {
            UiHost.Run(delegate { });
            BlockThread queue = new BlockThread();
            // The block loops forever, so it stays Executing until Abort; the check right after
            // Abort expects Pending at once, and the next block on the same queue must still run.
            CodeBlock running = queue.New((BasicBlock)delegate() { while (true) Thread.Sleep(10); }).Invoke();
            Assert.True(UiHost.WaitFor(() => running.State == BlockState.Executing));
            running.Abort();
            Assert.Equal(BlockState.Pending, running.State);
            CodeBlock next = queue.New(delegate() { }).Invoke();
            Assert.True(UiHost.WaitFor(() => next.IsFinished));
            queue.Dispose();
        }

        [Fact]
        public void DisposeRaisesDisposedOnceAndBlocksEnqueuedAfterNeverRun()
        {
            UiHost.Run(delegate { });
            BlockThread queue = new BlockThread();
            int disposed = 0;
            queue.Disposed += delegate { disposed++; };
            queue.Dispose();
            // The second Dispose must not raise Disposed again, and the 200 ms sleep gives a block
            // enqueued afterwards time in which it would have run.
            queue.Dispose();
            Assert.Equal(1, disposed);
            CodeBlock block = queue.New(delegate() { }).Invoke();
            Thread.Sleep(200);
            Assert.False(block.IsFinished);
        }

        [Fact]
        public void DivideDividesAndIsNullAfterUnload()
        {
            object quotient = null;
            CodeBlock next = new CodeBlock(delegate(object input) { quotient = input; });
            // Divide takes the operands as an object array and hands the quotient to next as a
            // double, so 7 and 2 give 3.5; Unload comes last because afterwards Divide is null.
            Lapdog.CodeBlocks.Lib.Math.Divide.Invoke(new object[] { 7, 2 }, next);
            Assert.True(UiHost.WaitFor(() => next.IsFinished));
            Assert.Equal(3.5, quotient);
            Lapdog.CodeBlocks.Lib.Math.Unload();
            Assert.Null(Lapdog.CodeBlocks.Lib.Math.Divide);
        }
    }
}
