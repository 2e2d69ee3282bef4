/*
 * Drives MainForm through its named toolbar and status items and the designer's text view, without
 * ever showing the form. Timers tick only while PumpUntil processes messages, and Answer fills in
 * and accepts a modal dialog that a click opens. Each test works on its own temporary dashboard
 * file titled Sales Team.
 */
using DashboardCola;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

public class MainFormTests {
    /// <summary>
    /// A GUID name gives each test its own file, so two tests never share edits.
    /// </summary>
    static string NewDashboardFile() {
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid()+".dasx");
        File.WriteAllText(path, "<Dashboard><Title Text=\"Sales Team\" /><DataSources /></Dashboard>");
        return path;
    }
    /// <summary>
    /// The ribbon and the status bar are both ToolStrips, so one search finds buttons and status
    /// labels alike; Single throws if the name is missing or repeated.
    /// </summary>
    static ToolStripItem Item(Form form, string name) =>
        form.Controls.OfType<ToolStrip>().SelectMany(strip => strip.Items.Cast<ToolStripItem>()).Single(item => item.Name==name);
    /// <summary>
    /// The designer's first child is its text label: the title, then one data source name per line.
    /// </summary>
    static string Shown(Form form) => form.Controls.Find("dashboardDesigner1", false)[0].Controls[0].Text;
    /// <summary>
    /// Sleeping 20 ms between message pumps lets form timers fire; with a condition that is never
    /// true it simply runs the timers for the whole time.
    /// </summary>
    static bool PumpUntil(Func<bool> done, int milliseconds) {
        var end = DateTime.Now.AddMilliseconds(milliseconds);
        while(!done()&&DateTime.Now<end) {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        return done();
    }
    /// <summary>
    /// Polls every 100 ms for the first visible form, which can only be the dialog, since the test
    /// forms stay hidden. It must start before the click, because ShowDialog blocks and these ticks
    /// then run inside the dialog's own loop.
    /// </summary>
    static System.Windows.Forms.Timer Answer(string text) {
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (sender, e) => {
            var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible);
            if(dialog!=null) {
                timer.Stop();
                dialog.Controls.Cast<Control>().Single(c => c is TextBox||(c as ComboBox)?.DropDownStyle==ComboBoxStyle.DropDown).Text = text;
                ((Button)dialog.AcceptButton).PerformClick();
            }
        };
        timer.Start();
        return timer;
    }

    [Fact]
    public void StartWithFileShowsItAndStartsCollaboration() {
        using(var form = new MainForm(new[] { NewDashboardFile() })) {
            // Starting with a file signs in the operating system account without asking.
            Assert.Equal(Environment.UserName, Item(form, "btnUsername").Text);
            Assert.Equal("Dashboard layout loaded.", Item(form, "siStatus").Text);
            Assert.Equal("Collaboration started.", Item(form, "siInfo").Text);
            Assert.Equal(SystemColors.Highlight, Item(form, "btnTeamwork").BackColor);
            Assert.StartsWith("Sales Team", Shown(form));
        }
    }

    [Fact]
    public void UsernameSignsInTheNameTyped() {
        using(var form = new MainForm(new string[0]))
        using(Answer("alice")) {
            Item(form, "btnUsername").PerformClick();
            Assert.Equal("alice", Item(form, "btnUsername").Text);
            Assert.Equal("Welcome onboard, alice.", Item(form, "siStatus").Text);
        }
    }

    [Fact]
    public void AnEditReachesTheOtherCopyAndTheReloadWritesNothing() {
        var path = NewDashboardFile();
        using(var mine = new MainForm(new[] { path }))
        using(var other = new MainForm(new[] { path })) {
            Item(mine, "fileNewButton1").PerformClick();
            Assert.Contains("Data Source 1", Shown(mine));
            // The edit has to reach the second form through the shared file, within 8 seconds.
            Assert.True(PumpUntil(() => Shown(other).Contains("Data Source 1"), 8000));
            var written = File.GetLastWriteTime(path);
            // Three more seconds with both forms' timers running must leave the write time
            // unchanged, so reloading the edit writes nothing back.
            PumpUntil(() => false, 3000);
            Assert.Equal(written, File.GetLastWriteTime(path));
        }
    }

    [Fact]
    public void SaveWritesTheDashboardToItsFile() {
        var path = NewDashboardFile();
        using(var form = new MainForm(new[] { path })) {
            Item(form, "fileNewButton1").PerformClick();
            Item(form, "fileSaveButton1").PerformClick();
            Assert.Equal("Dashboard layout saved.", Item(form, "siStatus").Text);
            Assert.Contains("Data Source 1", File.ReadAllText(path));
        }
    }

    [Fact]
    public void TeamworkStopsCollaborationSoNoEditIsWritten() {
        var path = NewDashboardFile();
        using(var form = new MainForm(new[] { path })) {
            Item(form, "fileNewButton1").PerformClick();
            Item(form, "btnTeamwork").PerformClick();
            Assert.Equal("Collaboration stopped.", Item(form, "siInfo").Text);
            Assert.NotEqual(SystemColors.Highlight, Item(form, "btnTeamwork").BackColor);
            Item(form, "fileNewButton1").PerformClick();
            PumpUntil(() => false, 3000);
            // The file still holds "<DataSources />", which passes because "Data Source" has a
            // space and no added source was written.
            Assert.DoesNotContain("Data Source", File.ReadAllText(path));
        }
    }

    [Fact]
    public void TeamworkStartsCollaborationOnTheFileChosen() {
        var path = NewDashboardFile();
        using(var form = new MainForm(new string[0]))
        using(Answer(path)) {
            // Answer types the temporary path into the dialog that Teamwork opens.
            Item(form, "btnTeamwork").PerformClick();
            Assert.Equal("Collaboration started.", Item(form, "siInfo").Text);
            Item(form, "fileNewButton1").PerformClick();
            Assert.True(PumpUntil(() => File.ReadAllText(path).Contains("Data Source 1"), 5000));
        }
    }
}
