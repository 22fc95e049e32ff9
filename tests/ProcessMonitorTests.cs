/*
 * Checks ProcessMonitor as an observable of ProcessMonitorState, with Recorder keeping each
 * notification in order. The tests show that a subscriber gets the current state once when it
 * subscribes, and after that only real state changes. An unsubscriber removes its observer.
 * Dispose completes and drops all observers and stops polling, yet still keeps the last state.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Xunit;
using static ScreenCaptureServerManager.ProcessMonitorState;

namespace ScreenCaptureServerManager.Tests
{
    public class ProcessMonitorTests
    {
        /// <summary>
        /// Keeps each OnNext value and a completion flag. Errors are ignored because no test checks
        /// them.
        /// </summary>
        class Recorder : IObserver<ProcessMonitorState>
        {
            public List<ProcessMonitorState> States = new List<ProcessMonitorState>();
            public bool Completed;
            public void OnNext(ProcessMonitorState value) { States.Add(value); }
            public void OnCompleted() { Completed = true; }
            public void OnError(Exception error) { }
        }

        [Fact]
        public void NotifiesChangesOnlyAndNewSubscribersOnce()
        {
            var monitor = new ProcessMonitor();
            var first = new Recorder();
            monitor.Subscribe(first);
            monitor.UpdateState(Started);
            monitor.UpdateState(Started);
            monitor.UpdateState(Stopped);
            // Subscribing the same observer again still returns an unsubscriber, but as the next
            // assert shows, it gets neither the current state again nor any notification twice.
            Assert.NotNull(monitor.Subscribe(first));
            var late = new Recorder();
            monitor.Subscribe(late);
            monitor.UpdateState(Started);

            // Undefined comes from the first subscribe. The second Started is dropped because the
            // state did not change.
            Assert.Equal(new[] { Undefined, Started, Stopped, Started }, first.States.ToArray());
            // The late observer starts with the current Stopped and never sees the earlier states.
            Assert.Equal(new[] { Stopped, Started }, late.States.ToArray());
        }

        [Fact]
        public void UnsubscriberStopsNotificationsAndASecondDisposeDoesNothing()
        {
            var monitor = new ProcessMonitor();
            var leaving = new Recorder();
            var staying = new Recorder();
            IDisposable unsubscriber = monitor.Subscribe(leaving);
            monitor.Subscribe(staying);
            unsubscriber.Dispose();
            // A second Dispose must neither throw nor remove the observer that stays.
            unsubscriber.Dispose();
            monitor.UpdateState(Started);

            Assert.Equal(new[] { Undefined }, leaving.States.ToArray());
            Assert.Equal(new[] { Undefined, Started }, staying.States.ToArray());
        }

        [Fact]
        public void DisposeCompletesAndDropsObserversAndStopsPolling()
        {
            var monitor = new ProcessMonitor();
            // Stopping before Initialize means no helper runs once monitoring begins.
            monitor.StopScreenCaptureServer();
            monitor.Initialize();
            var observer = new Recorder();
            monitor.Subscribe(observer);
            monitor.Dispose();
            Assert.True(observer.Completed);

            // With polling on, a tick would turn this Started back to Stopped: no helper runs.
            monitor.UpdateState(Started);
            // Gives polling time to tick, if any were still running.
            Thread.Sleep(300);
            Assert.DoesNotContain(Started, observer.States.ToArray());
            var late = new Recorder();
            monitor.Subscribe(late);
            // A new subscriber still gets Started, which shows that UpdateState stored the state
            // after Dispose without telling the dropped observer.
            Assert.Equal(new[] { Started }, late.States.ToArray());
        }
    }
}
