/*
 * Queues three recording actions and then a signalling action on UiDispatcher, and checks that
 * they ran in queue order on one STA thread other than the test's.
 */
using System.Collections.Generic;
using System.Threading;
using LormeDor.Front.UI;
using Xunit;

namespace KitchenScreenRating.Tests
{
    public class UiDispatcherTests
    {
        [Fact]
        public void QueuedActionsRunInOrderOnOneStaThreadThatIsNotTheCaller()
        {
            var order = new List<int>();
            var threads = new List<Thread>();
            var done = new ManualResetEvent(false);

            for (int i = 0; i < 3; i++)
            {
                int n = i;
                UiDispatcher.DispatcherCallback(() =>
                {
                    order.Add(n);
                    threads.Add(Thread.CurrentThread);
                });
            }
            // Queued last, this sets done only after the three recorders have run, so both lists
            // are complete once WaitOne returns.
            UiDispatcher.DispatcherCallback(() => done.Set());

            Assert.True(done.WaitOne(5000));
            Assert.Equal(new[] { 0, 1, 2 }, order);
            Assert.All(threads, t => Assert.Same(threads[0], t));
            Assert.NotSame(Thread.CurrentThread, threads[0]);
            Assert.Equal(ApartmentState.STA, threads[0].GetApartmentState());
        }
    }
}
