/*
 * Drives MainForm through its private menu items, found by reflection, the way a user would click
 * them. Each test saves Settings before creating and showing the form, so the form reads them at
 * load. Status checks poll the status item's text while pumping messages, so timers and monitor
 * updates can reach the UI. The helper process is read from the form's process monitor. After each
 * test, Dispose clicks Quit so that a helper started by the test is ended.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ScreenCaptureServerManager.Properties;
using Xunit;

namespace ScreenCaptureServerManager.Tests
{
    public class MainFormTests : IDisposable
    {
        MainForm form;

        /// <summary>
        /// xUnit makes a new instance for each test, so this runs before every test.
        /// </summary>
        public MainFormTests()
        {
            // Mono looks a bare file name up in the current directory: start where the program is.
            Environment.CurrentDirectory = Path.GetDirectoryName(typeof(MainForm).Assembly.Location);
        }

        /// <summary>
        /// With questionShown left true, the first-run question stays hidden. Only the question
        /// test passes false to make it appear at load.
        /// </summary>
        void Open(bool autostart, bool questionShown = true)
        {
            Settings.Default.Autostart = autostart;
            Settings.Default.AutostartNotificationShown = questionShown;
            Settings.Default.Save();
            form = new MainForm();
            form.Show();
        }

        /// <summary>
        /// GetField returns null when the runtime type has no such private instance field. The
        /// GetValue call then throws NullReferenceException.
        /// </summary>
        static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        ToolStripMenuItem Item(string name)
        {
            return (ToolStripMenuItem)Field(form, name);
        }

        Process Helper
        {
            get { return (Process)Field(Field(form, "_processMonitor"), "watchProcess"); }
        }

        /// <summary>
        /// Polls at most 250 times with 20 ms waits, about 5 seconds in all. If the text never
        /// matches, the final Assert fails and shows the actual status.
        /// </summary>
        void WaitFor(string status)
        {
            for (int i = 0; i < 250 && Item("miStatus").Text != status; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.Equal(status, Item("miStatus").Text);
        }

        /// <summary>
        /// A test may already have closed the form, so the check avoids clicking on a disposed
        /// form.
        /// </summary>
        public void Dispose()
        {
            if (!form.IsDisposed) Item("miQuit").PerformClick();
        }

        [Fact]
        public void StartStopRunsAndEndsTheHelper()
        {
            Open(false);
            WaitFor("Screen Capture: Stopped");
            Item("miStartStop").PerformClick();
            WaitFor("Screen Capture: Started");
            Process helper = Helper;
            // The manager's own process ID is passed as -PPID, so the helper can tell when the
            // manager is gone.
            Assert.Equal("PatientMonitor.xcfg -PPID:" + Process.GetCurrentProcess().Id, helper.StartInfo.Arguments);
            Assert.Equal("Stop Screen Capture", Item("miStartStop").Text);

            // Gets a separate Process object for the same ID, so the wait below does not rely on
            // the monitor's own object.
            Process running = Process.GetProcessById(helper.Id);
            Item("miStartStop").PerformClick();
            WaitFor("Screen Capture: Stopped");
            Assert.True(running.WaitForExit(5000));
            Assert.Equal("Start Screen Capture", Item("miStartStop").Text);
        }

        [Fact]
        public void StatusFollowsAHelperKilledFromOutside()
        {
            Open(false);
            Item("miStartStop").PerformClick();
            WaitFor("Screen Capture: Started");
            // The form is not told about this kill, so only the monitor's own detection can turn
            // the status back to Stopped.
            Process.GetProcessById(Helper.Id).Kill();
            WaitFor("Screen Capture: Stopped");
        }

        [Fact]
        public void AutostartIsSavedAndStartsTheHelperAtLoad()
        {
            Open(false);
            // Clearing the flag after load shows that the menu click, not Open, sets it to true.
            Settings.Default.AutostartNotificationShown = false;
            Settings.Default.Save();
            Item("miAutostartToolStripMenuItem").PerformClick();
            // Reload reads the stored values back, which proves the click saved them and did not
            // just change them in memory.
            Settings.Default.Reload();
            Assert.True(Settings.Default.Autostart);
            Assert.True(Settings.Default.AutostartNotificationShown);
            form.Close();

            // Reopening with Autostart on checks that the helper starts at load with no click.
            Open(true);
            WaitFor("Screen Capture: Started");
        }

        [Fact]
        public void FirstRunQuestionYesSavesAutostartAndStarts()
        {
            string title = null;
            // A Windows Forms timer ticks on the UI thread, even while the modal question pumps
            // messages inside Open.
            var answer = new System.Windows.Forms.Timer { Interval = 100 };
            answer.Tick += delegate
            {
                Button yes = Application.OpenForms.Cast<Form>().SelectMany(f => f.Controls.OfType<Button>()).FirstOrDefault(b => b.Text == "Yes");
                // Early ticks can come before the question is shown, so this retries on the next
                // tick.
                if (yes == null) return;
                // Stopping before the click keeps later ticks from searching again.
                answer.Stop();
                title = yes.FindForm().Text;
                yes.PerformClick();
            };
            answer.Start();
            Open(false, questionShown: false);
            // Runs only after Open returns, that is, once the question has been answered.
            answer.Dispose();

            Assert.Equal(Resources.AutoStartInformation_Title, title);
            Settings.Default.Reload();
            Assert.True(Settings.Default.Autostart);
            Assert.True(Settings.Default.AutostartNotificationShown);
            WaitFor("Screen Capture: Started");
        }

        [Fact]
        public void QuitEndsAStartedHelperAndCloses()
        {
            Open(true);
            WaitFor("Screen Capture: Started");
            Process helper = Process.GetProcessById(Helper.Id);
            Item("miQuit").PerformClick();
            Assert.True(helper.WaitForExit(5000));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void VersionShowsTheProductVersion()
        {
            Open(false);
            // GetCustomAttribute returns null if the assembly has no informational version, and
            // this line would then throw.
            string version = typeof(MainForm).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;
            Assert.Equal("Version: " + version, Item("miVersion").Text);
        }
    }
}
