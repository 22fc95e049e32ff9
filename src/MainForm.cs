/*
 * Runs a tray icon whose context menu starts and stops a helper process through a ProcessMonitor
 * and shows that process's state. The monitor is created once the window handle exists, and the
 * form subscribes to it as an observer. Each state change arrives on a timer thread and is
 * marshalled to the UI thread, where the menu, tooltip and balloon are updated and IsStarted is
 * cached. On Load, the autostart preference is read from user settings, the user is asked about it
 * once, and the helper is started if the preference is enabled.
 */
using System;
using System.Windows.Forms;
using ScreenCaptureServerManager.Properties;

namespace ScreenCaptureServerManager
{
    public partial class MainForm : Form, IObserver<ProcessMonitorState>
    {
        private IDisposable _unsubscriber = null;
        private ProcessMonitor _processMonitor = null;
        public MainForm()
        {
            InitializeComponent();

            // The monitor is not built here because Subscribe calls OnNext at once, and OnNext
            // uses Invoke, which needs a window handle.
            HandleCreated += new EventHandler(MainForm_HandleCreated);
        }

        void MainForm_HandleCreated(object sender, EventArgs e)
        {
            _processMonitor = new ProcessMonitor();
            _processMonitor.Initialize();

            // Subscribe pushes the current state right away, so the menu shows Pending before the
            // first poll.
            _unsubscriber = _processMonitor.Subscribe(this);
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            notifyIcon.Dispose();
            // Removing the form from the observer list keeps later polls from invoking onto a
            // closed form.
            _unsubscriber.Dispose();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Exit();
        }
        private void quitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Exit();
        }

        private void Exit()
        {
            // Only a helper last reported as Started is killed; Close then raises FormClosing.
            if (IsStarted) _processMonitor.StopScreenCaptureServer();
            Close();
        }

        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
        }

        public void OnNext(ProcessMonitorState value)
        {
            // Invoke blocks the polling thread until the UI update has finished.
            this.Invoke(new OnNextHandler(_OnNextHandler), value);
        }

        private delegate void OnNextHandler(ProcessMonitorState value);

        void _OnNextHandler(ProcessMonitorState value)
        {
            // For example, Undefined gives "Start Screen Capture" and "Screen Capture: Pending",
            // and Started gives "Stop Screen Capture" and "Screen Capture: Started".
            IsStarted = value == ProcessMonitorState.Started;
            miStartStop.Text = String.Format(IsStarted?"Stop {0}":"Start {0}", "Screen Capture");
            String msg = String.Format("Screen Capture: {0}", value == ProcessMonitorState.Undefined ? "Pending" : value.ToString());
            miStatus.Text = msg;
            notifyIcon.Text = msg;
            notifyIcon.BalloonTipText = msg;
            notifyIcon.ShowBalloonTip(2000);
        }
        bool isStarted = false;
        /// <summary>
        /// Holds only the last notified state, so the Start/Stop item acts on the last poll and not
        /// on a fresh check of the process.
        /// </summary>
        private bool IsStarted { 
            get { return isStarted; }
            set {
                if (isStarted == value) return;
                isStarted = value;
            }
        }

        private void startToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (IsStarted)
                _processMonitor.StopScreenCaptureServer();
            else
                _processMonitor.StartScreenCaptureServer();
        }

        private void miAutostartToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.Autostart = miAutostartToolStripMenuItem.Checked;
            // Toggling by hand also counts as answering the first-run question, so the prompt is
            // not shown later.
            Properties.Settings.Default.AutostartNotificationShown = true;
            Properties.Settings.Default.Save();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            miVersion.Text = String.Format("Version: {0}",Application.ProductVersion);

            // Assigning Checked raises CheckedChanged when the value differs, which saves the same
            // Autostart value again and marks the prompt as shown.
            miAutostartToolStripMenuItem.Checked = Properties.Settings.Default.Autostart;
            // Both answers set the shown flag and save, so the question is asked at most once per
            // user settings store.
            if (!Properties.Settings.Default.AutostartNotificationShown)
            {
                switch (MessageBox.Show(Properties.Resources.AutoStartInformation_Text, Resources.AutoStartInformation_Title, MessageBoxButtons.YesNo, MessageBoxIcon.Information))
                {
                    case DialogResult.Yes:
                        Properties.Settings.Default.Autostart = true;
                        Properties.Settings.Default.AutostartNotificationShown = true;
                        Properties.Settings.Default.Save();
                        break;
                    case DialogResult.No:
                        Properties.Settings.Default.Autostart = false;
                        Properties.Settings.Default.AutostartNotificationShown = true;
                        Properties.Settings.Default.Save();
                        break;
                }
            }
            miAutostartToolStripMenuItem.Checked = Properties.Settings.Default.Autostart;
            // Uses the monitor built in HandleCreated, which WinForms raises before Load.
            if (Properties.Settings.Default.Autostart) _processMonitor.StartScreenCaptureServer();
        }
    }
}
