/*
 * Polls every 100 ms whether the helper process launched by this instance is still running, and
 * pushes Started or Stopped to observers only when that state changes. The state starts as
 * Undefined, so the first poll always notifies. Subscribe, each poll and Dispose all hold _lock
 * over the observer list and the state. The UI thread calls Start and Stop without the lock and
 * shares watchProcess with the polls. Start first kills running helper instances whose module path
 * contains ScreenCaptureServer, then launches a new one with the config name and this process's
 * id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Reflection;
using System.IO;

namespace ScreenCaptureServerManager
{
    class ProcessMonitor : IDisposable, IObservable<ProcessMonitorState>
    {
        private const String PROCESS_NAME = "simRun32.exe";
        private const String CONFIG_NAME = "PatientMonitor.xcfg";
        private const String PROCESS_CAPTURE_MODULE = "ScreenCaptureServer.dll";

        /// <summary>
        /// Elapsed is raised on thread-pool threads, so polls can overlap; _lock serialises them.
        /// </summary>
        private System.Timers.Timer watchTimer = new System.Timers.Timer();
        private Process watchProcess = null;
        private object _lock = new object();
        private List<IObserver<ProcessMonitorState>> _observers = new List<IObserver<ProcessMonitorState>>();
        private ProcessMonitorState _state = ProcessMonitorState.Undefined;

        public ProcessMonitor()
        {
            watchTimer.Interval = 100;   // [ms] sampling period
            watchTimer.Elapsed += new System.Timers.ElapsedEventHandler(watchTimer_Elapsed);
        }

        ~ProcessMonitor()
        {
            Dispose();
        }

        public IDisposable Subscribe(IObserver<ProcessMonitorState> observer)
        {
            lock (_lock)
            {
                // A repeated subscribe neither adds the observer again nor resends the state, but
                // still returns a new Unsubscriber that removes it.
                if (!_observers.Contains(observer))
                {
                    _observers.Add(observer);
                    // Delivered synchronously on the caller's thread while _lock is held.
                    observer.OnNext(_state);
                }
                return new Unsubscriber<ProcessMonitorState>(_observers, observer);
            }
        }

        public void Initialize()
        {
            // Polling begins only here; the constructor only configures the timer.
            watchTimer.Start();
        }

        void watchTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            lock (_lock)
            {
                // For example, after Start launches the helper, the next poll moves the state from
                // Stopped to Started and notifies once.
                if (ProcessExist())
                {
                    UpdateState(ProcessMonitorState.Started);
                }
                else
                {
                    UpdateState(ProcessMonitorState.Stopped);
                }
            }
        }

        void Notify()
        {
            // Observers run one after another in subscription order, so a slow observer delays the
            // poll.
            foreach (IObserver<ProcessMonitorState> observer in _observers)
            {
                observer.OnNext(_state);
            }
        }

        public void UpdateState(ProcessMonitorState s)
        {
            // Repeated polls with the same result send nothing; only a change from Started to
            // Stopped, or the reverse, notifies.
            if (s == _state) return;
            _state = s;
            Notify();
        }

        public void Dispose()
        {
            lock (_lock)
            {
                watchTimer.Stop();
                // Each observer gets OnCompleted before the list is cleared; Unsubscribers share
                // this list, so disposing them later removes nothing.
                foreach (IObserver<ProcessMonitorState> observer in _observers)
                {
                    observer.OnCompleted();
                }
                _observers.Clear();
            }
        }

        private bool ProcessExist()
        {
            // Only the process started by this instance is tracked, so a helper launched elsewhere
            // reads as Stopped. GetProcessById throws ArgumentException when no process has that
            // id, and may still return an exited child (as Mono does), so HasExited decides. The
            // field is read once: Stop clears it on the UI thread while ticks run here.
            Process process = watchProcess;
            if (process != null && process.Id > 0)
            {
                try
                {
                    using (Process found = Process.GetProcessById(process.Id))
                        return !found.HasExited;
                }
                catch (ArgumentException)
                {
                    return false;
                }
            }
            return false;
        }

        internal void StopScreenCaptureServer()
        {
            if (watchProcess != null)
            {
                try
                {
                    // Kill throws when the process has already exited; that is ignored here.
                    watchProcess.Kill();
                }
                catch
                {
                }
                finally
                {
                    // This is cleared and released even if Kill throws, so the next tick reports
                    // Stopped.
                    Process stopped = watchProcess;
                    watchProcess = null;
                    stopped.Dispose();
                }
            }
        }

        internal void StartScreenCaptureServer()
        {
            // Any helper this instance is already tracking is stopped first, so only one is
            // tracked.
            if (watchProcess != null)
                StopScreenCaptureServer();

            // GetProcessesByName takes a name without the extension, hence the ".exe" removal.
            Process[] processes = Process.GetProcessesByName(PROCESS_NAME.Replace(".exe", ""));
            for (int i = 0; i < processes.Length; i++)
            {
                Process proc = processes[i];
                try
                {
                    // Only instances whose main module path contains ScreenCaptureServer are
                    // killed. Reading MainModule can throw for exited or inaccessible processes,
                    // and the catches below skip those.
                    if (proc.MainModule.FileName.Contains("ScreenCaptureServer"))
                    {
                        proc.Kill();
                        // Waits up to 3000 ms for the old instance to exit before the new one is
                        // launched.
                        proc.WaitForExit(3000);
                    }
                }
                catch (System.InvalidOperationException)
                {
                }
                catch
                {
                    /*
                     * Do nothing, perhaps nothing to do, or cannot be killed
                     */
                }
                finally
                {
                    proc.Dispose();
                }
            }

            ProcessStartInfo startInfo = new ProcessStartInfo();
            StringWriter argWriter = new StringWriter();
            argWriter.Write(CONFIG_NAME + " ");
            // For example, with a current process id of 1234, this gives "PatientMonitor.xcfg
            // -PPID:1234".
            argWriter.Write("-PPID:" + Process.GetCurrentProcess().Id);

            startInfo.FileName = PROCESS_NAME;
            startInfo.Arguments = argWriter.ToString();
            // The helper starts in the folder of this assembly, where the relative config name is
            // given.
            startInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

            // The next poll checks this instance by its id and reports Started while it runs.
            watchProcess = Process.Start(startInfo);
        }
    }

    public enum ProcessMonitorState
    {
        /// <summary>
        /// Held only until the first poll, and shown by the form as Pending.
        /// </summary>
        Undefined,
        Started,
        Stopped
    }
}
