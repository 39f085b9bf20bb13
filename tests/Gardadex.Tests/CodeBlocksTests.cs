using System.Collections.Generic;
using System.Threading;
using Lapdog.CodeBlocks;
using Xunit;

namespace Gardadex.Tests
{
    public class CodeBlocksTests
    {
        [Fact]
        public void QueueBlockRunsOnItsThreadAndHandsOnItsResultInOrder()
        {
            UiHost.Run(delegate { });
            BlockThread queue = new BlockThread("test");
            int queueThread = 0;
            List<object> seen = new List<object>();
            CodeBlock first = queue.New(delegate(object input) { queueThread = Thread.CurrentThread.ManagedThreadId; return (int)input * 2; });
            first.AddNext(queue.New(delegate(object input) { lock (seen) seen.Add("a" + input); }));
            first.AddNext(queue.New(delegate(object input) { lock (seen) seen.Add("b" + input); }));
            first.Invoke(21);
            Assert.True(UiHost.WaitFor(() => { lock (seen) return seen.Count == 2; }));
            Assert.Equal(new object[] { "a42", "b42" }, seen.ToArray());
            Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, queueThread);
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
        public void DisposeRaisesDisposedOnceAndBlocksEnqueuedAfterNeverRun()
        {
            UiHost.Run(delegate { });
            BlockThread queue = new BlockThread();
            int disposed = 0;
            queue.Disposed += delegate { disposed++; };
            queue.Dispose();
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
            Lapdog.CodeBlocks.Lib.Math.Divide.Invoke(new object[] { 7, 2 }, next);
            Assert.True(UiHost.WaitFor(() => next.IsFinished));
            Assert.Equal(3.5, quotient);
            Lapdog.CodeBlocks.Lib.Math.Unload();
            Assert.Null(Lapdog.CodeBlocks.Lib.Math.Divide);
        }
    }
}
