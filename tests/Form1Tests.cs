/*
 * Drives Form1 from xUnit through its real controls and data file, then checks what the XML file
 * and the open shell windows show. Start writes the snapshots built by Snapshot into the per-test
 * temp file and points the static Form1.pathToXml at it before constructing the form. Folder
 * windows are explorer processes started by Open and read back through ShellWindows. The
 * constructor and Dispose kill every explorer process so no test sees another's windows, which is
 * also why parallel runs are disabled. Answer dismisses message boxes from a timer, since a modal
 * box would otherwise block the test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;
using OFBM2;
using SHDocVw;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs with the explorer stand-in's folder as %windir% and first on PATH (see README).
public class Form1Tests : IDisposable
{
    /// <summary>
    /// Non-public instance members, used to call protected OnClick handlers and read private fields
    /// of Form1 and the message box form.
    /// </summary>
    const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;
    /// <summary>
    /// If windir is unset, Path.Combine gets null and throws when the class is first used.
    /// </summary>
    static readonly string Explorer = Path.Combine(Environment.GetEnvironmentVariable("windir"), "explorer.exe");
    // The copy of the program in the data folder, which the Run value points at.
    static readonly string DataCopy = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "OFBM", "OFBM2.exe");
    /// <summary>
    /// GetTempFileName creates an empty file, and xUnit makes a new instance per test, so each test
    /// has its own data file.
    /// </summary>
    readonly string xml = Path.GetTempFileName();

    public Form1Tests()
    {
        // Clears leftover windows so Windows() counts only what this test opens.
        EndWindows();
    }

    public void Dispose()
    {
        EndWindows();
        File.Delete(xml);
    }

    static void EndWindows()
    {
        foreach (Process p in Process.GetProcessesByName("explorer"))
        {
            // A process that exits after being listed makes Kill throw InvalidOperationException,
            // which is ignored.
            try { p.Kill(); p.WaitForExit(); } catch (InvalidOperationException) { }
        }
    }

    static string Snapshot(string time, string date, params string[] urls)
    {
        return new XElement("OFBM", new XAttribute("time", time), new XAttribute("date", date),
            urls.Select(u => new XElement("folder", new XAttribute("name", u)))).ToString();
    }

    Form1 Start(params string[] snapshots)
    {
        // With no snapshots the file is just an empty root element.
        File.WriteAllText(xml, "<root>" + string.Concat(snapshots) + "</root>");
        // pathToXml is static, so it must be set before the constructor reads it.
        Form1.pathToXml = xml;
        return new Form1();
    }

    static void Open(params string[] urls)
    {
        foreach (string url in urls) Process.Start(Explorer, url);
        // Counting equal to urls.Length assumes no window was open before, which EndWindows
        // arranges.
        WaitFor(() => Windows().Count == urls.Length);
    }

    static List<string> Windows()
    {
        // Sorted so comparisons do not depend on the order of /proc entries.
        return new ShellWindows().Cast<InternetExplorer>().Select(w => w.LocationURL).OrderBy(u => u).ToList();
    }

    static void WaitFor(Func<bool> done)
    {
        // Polls at most 100 times at 50 ms, about five seconds, and returns quietly on timeout;
        // the caller's asserts then fail. DoEvents keeps the form's timers and events running
        // while the test thread waits.
        for (int i = 0; i < 100 && !done(); i++)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(50);
        }
    }

    static void Click(Form1 form, string name)
    {
        Control control = form.Controls[name];
        // Raising the protected OnClick fires Click as a user click would, even when the form is
        // not shown.
        control.GetType().GetMethod("OnClick", Hidden).Invoke(control, new object[] { EventArgs.Empty });
    }

    /// <summary>Runs action, answers each message box that it shows and returns the first one's text.</summary>
    static string Answer(string button, Action action)
    {
        string text = null;
        // A WinForms timer ticks on the UI thread, and the modal box's own message loop keeps
        // pumping it while action is blocked.
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += delegate
        {
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
            if (box == null) return;
            // Only the first box's text is kept, but later boxes are still answered; text stays
            // null if no box appears.
            text = text ?? (string)box.GetType().GetField("msgbox_text", Hidden).GetValue(box);
            // button is Ok, Yes or No, so this calls the box's private OkClick, YesClick or
            // NoClick handler.
            box.GetType().GetMethod(button + "Click", Hidden).Invoke(box, new object[] { null, EventArgs.Empty });
        };
        timer.Start();
        // Disposing in finally stops the timer even when action throws.
        try { action(); } finally { timer.Dispose(); }
        return text;
    }

    static string[] Row(Form1 form, int row)
    {
        DataGridView grid = (DataGridView)form.Controls["dataGridView1"];
        // Columns 0 to 2 hold time, date and folder count.
        return Enumerable.Range(0, 3).Select(c => (string)grid[c, row].Value).ToArray();
    }

    [Fact]
    public void Start_ListsSavedSnapshotsNewestFirst()
    {
        using (Form1 form = Start(Snapshot("10:00", "01.01.2026", "file:///tmp/a"),
                                  Snapshot("11:00", "02.01.2026", "file:///tmp/a", "file:///tmp/b")))
        {
            // The later-written snapshot is row 0, so the grid reverses file order.
            Assert.Equal(new[] { "11:00", "02.01.2026", "2" }, Row(form, 0));
            Assert.Equal(new[] { "10:00", "01.01.2026", "1" }, Row(form, 1));
        }
    }

    [Fact]
    public void Start_FromAnotherFolder_CopiesTheProgramToTheDataFolder()
    {
        string folder = Environment.CurrentDirectory;
        // Deleting first proves the copy is made by this start.
        File.Delete(DataCopy);
        // The current directory is process-wide, so it is restored in finally.
        Environment.CurrentDirectory = Path.GetTempPath();
        try
        {
            using (Start())
            {
                Assert.Equal(File.ReadAllBytes(typeof(Form1).Assembly.Location), File.ReadAllBytes(DataCopy));
            }
        }
        finally
        {
            Environment.CurrentDirectory = folder;
        }
    }

    [Fact]
    public void Start_ReplacesUnparsableDataFileWithEmptyRoot()
    {
        File.WriteAllText(xml, "not xml");
        Form1.pathToXml = xml;
        using (new Form1())
        {
            // Loading without an exception shows the bad text was replaced with valid XML.
            XElement root = XElement.Load(xml);
            Assert.Equal("root", root.Name.LocalName);
            Assert.Empty(root.Elements());
        }
    }

    [Fact]
    public void Save_AddsSnapshotOfOpenFoldersOnTop_ThenWaits()
    {
        using (Form1 form = Start(Snapshot("10:00", "01.01.2026", "file:///tmp/old")))
        {
            Open("file:///tmp/a", "file:///tmp/b");
            Click(form, "btn_save");

            // The new snapshot is appended at the end of the file, yet shown in grid row 0.
            XElement saved = XElement.Load(xml).Elements("OFBM").Last();
            Assert.Equal(new[] { "file:///tmp/a", "file:///tmp/b" },
                saved.Elements("folder").Select(f => (string)f.Attribute("name")).OrderBy(u => u));
            Assert.Equal(new[] { (string)saved.Attribute("time"), (string)saved.Attribute("date"), "2" }, Row(form, 0));

            // A save right after another is refused with this text, and the file keeps two
            // snapshots.
            Assert.Equal("Cannot save right now. Try again later!", Answer("Ok", () => Click(form, "btn_save")));
            Assert.Equal(2, XElement.Load(xml).Elements("OFBM").Count());
        }
    }

    [Fact]
    public void Save_WithNoFoldersOpen_WritesNothingAndAllowsTheNextSave()
    {
        using (Form1 form = Start(Snapshot("10:00", "01.01.2026", "file:///tmp/old")))
        {
            string before = File.ReadAllText(xml);
            // With no windows open nothing is written, and the next save with a window open shows
            // no box and appends.
            form.saveFolders();
            Assert.Equal(before, File.ReadAllText(xml));

            Open("file:///tmp/a");
            Assert.Null(Answer("Ok", form.saveFolders));
            Assert.Equal(2, XElement.Load(xml).Elements("OFBM").Count());
        }
    }

    [Fact]
    public void AutoSave_SavesWhenTheTimerRunsOut()
    {
        using (Form1 form = Start())
        {
            Open("file:///tmp/a");
            // Setting private timerMax to 1 makes auto-save due almost at once; WaitFor's DoEvents
            // lets the form's timer tick.
            typeof(Form1).GetField("timerMax", Hidden).SetValue(form, 1);
            WaitFor(() => XElement.Load(xml).Elements("OFBM").Any());
            Assert.Equal("file:///tmp/a", (string)XElement.Load(xml).Element("OFBM").Element("folder").Attribute("name"));
        }
    }

    [Fact]
    public void Restore_OpensFoldersOfAllSnapshotsWithTheSelectedTimeAndDate()
    {
        using (Form1 form = Start(Snapshot("10:00", "01.01.2026", "file:///tmp/a"),
                                  Snapshot("10:00", "01.01.2026", "file:///tmp/b&c"),
                                  Snapshot("11:00", "01.01.2026", "file:///tmp/c")))
        {
            DataGridView grid = (DataGridView)form.Controls["dataGridView1"];
            // Row 1 is the 10:00 snapshot because 11:00 sorts first, and both 10:00 snapshots must
            // open; the & checks that the URL arrives unchanged.
            grid.CurrentCell = grid[0, 1];
            Assert.Null(Answer("Ok", () => Click(form, "btn_restore")));
            WaitFor(() => Windows().Count == 2);
            Assert.Equal(new[] { "file:///tmp/a", "file:///tmp/b&c" }, Windows());
        }
    }

    [Fact]
    public void Restore_WithCloseCurrentFolders_EndsOpenWindowsAndRestartsTheShell()
    {
        using (Form1 form = Start(Snapshot("10:00", "01.01.2026", "file:///tmp/a")))
        {
            Open("file:///tmp/old");
            ((CheckBox)form.Controls["cb_closeCurrent"]).Checked = true;
            DataGridView grid = (DataGridView)form.Controls["dataGridView1"];
            grid.CurrentCell = grid[0, 0];
            Assert.Null(Answer("Ok", () => Click(form, "btn_restore")));
            WaitFor(() => Windows().SequenceEqual(new[] { "file:///tmp/a" }));
            Assert.Equal(new[] { "file:///tmp/a" }, Windows());
            // Two processes: the restored folder and a restarted shell, which ShellWindows skips
            // because it has no file: argument.
            Assert.Equal(2, Process.GetProcessesByName("explorer").Length);
        }
    }

    [Fact]
    public void StartWithWindows_WritesAndRemovesTheRunValue()
    {
        const string run = @"Software\Microsoft\Windows\CurrentVersion\Run";
        // The existing value is saved so finally can put it back.
        object before = Registry.CurrentUser.OpenSubKey(run)?.GetValue("OFBM2");
        try
        {
            using (Form1 form = Start())
            {
                CheckBox box = (CheckBox)form.Controls["cbAutoStart"];
                // Unchecking first makes the next check a real change even if the box started
                // checked.
                box.Checked = false;
                box.Checked = true;
                Assert.Equal(DataCopy, Registry.CurrentUser.OpenSubKey(run).GetValue("OFBM2"));
                box.Checked = false;
                Assert.Null(Registry.CurrentUser.OpenSubKey(run).GetValue("OFBM2"));
            }
        }
        finally
        {
            if (before != null) Registry.CurrentUser.CreateSubKey(run).SetValue("OFBM2", before);
            else Registry.CurrentUser.CreateSubKey(run).DeleteValue("OFBM2", false);
        }
    }

    [Fact]
    public void InfoBox_ShowsTheVersion()
    {
        using (Form1 form = Start())
        {
            Assert.Contains("Version: 2.2", Answer("Ok", () => Click(form, "btn_info")));
        }
    }

    [Fact]
    public void CheckForUpdatesAndGetMore_HandTheirPagesToTheShell()
    {
        using (Form1 form = Start())
        {
            Click(form, "btn_update");
            Click(form, "btnWeb");
            // These pages are not file: URLs, so no folder window is listed.
            Assert.Empty(Windows());
        }
    }

    [Fact]
    public void Closing_HidesToTheTray_DoubleClickShows_QuitAsksAndExits()
    {
        Form1 form = Start();
        form.Show();
        // Close hides the form instead of disposing it.
        form.Close();
        Assert.False(form.Visible);
        Assert.False(form.IsDisposed);

        NotifyIcon icon = (NotifyIcon)typeof(Form1).GetField("notifyIcon1", Hidden).GetValue(form);
        typeof(NotifyIcon).GetMethod("OnMouseDoubleClick", Hidden).Invoke(icon, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) });
        Assert.True(form.Visible);

        // No keeps the form open; Yes then disposes it.
        Assert.Equal("Are you sure you want to quit OFBM?", Answer("No", () => Click(form, "btn_quit")));
        Assert.True(form.Visible);
        Answer("Yes", () => Click(form, "btn_quit"));
        Assert.True(form.IsDisposed);
    }
}
