/*
 * Starts the built program under mono in new folders and watches the system's window list, or
 * calls the in-process form's load handler. The tests check the first start, the controls and
 * their defaults, and that settings written on close come back unchanged. StartAndClose finds the
 * main window by the clock in its title and closes it; SettingsFile picks the settings file out of
 * the files a start wrote.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace App.Tests;

public class StartTests
{
    /// <summary>
    /// Matches 9:05:07, and matches the last seven characters of 12:05:07.
    /// </summary>
    const string Clock = @"\d:\d\d:\d\d";

    // Starts the built program in a folder as a user does, waits for its main window, and closes it as a window manager does.
    static void StartAndClose(string folder, Action<string[]> whileOpen = null)
    {
        Ui.Run(() => Ui.Form.Visible);
        // Window lines begin with an id. The ids seen before the start let the loop, polling every
        // 200 ms for up to 60 s, pick out the new windows.
        string[] before = Ui.Windows().Select(window => window.Split(' ')[0]).ToArray();
        var program = Process.Start(new ProcessStartInfo("mono", $"\"{Ui.Built("App.exe")}\"") { UseShellExecute = false, WorkingDirectory = folder });
        try
        {
            var clock = Stopwatch.StartNew();
            string[] opened;
            while (!(opened = Ui.Windows().Where(window => !before.Contains(window.Split(' ')[0])).ToArray()).Any(window => Regex.IsMatch(window, Clock)))
            {
                Assert.True(clock.Elapsed.TotalSeconds < 60, "the main window did not open");
                Thread.Sleep(200);
            }
            whileOpen?.Invoke(opened);
            // Only the window with the clock is closed. The program must then exit within 20 s,
            // and the finally kills it if it has not.
            Ui.Windows("close", opened.First(window => Regex.IsMatch(window, Clock)).Split(' ')[0]);
            Assert.True(program.WaitForExit(20000), "closing the main window did not end the program");
        }
        finally
        {
            if (!program.HasExited)
            {
                program.Kill();
            }
        }
    }

    /// <summary>
    /// The one file whose text, after any byte-order mark, begins with an INI section '['. Single
    /// fails if there are none or several.
    /// </summary>
    static string SettingsFile(string folder) => Directory.GetFiles(folder).Single(file => File.ReadAllText(file).TrimStart('\uFEFF').StartsWith("["));

    [Fact]
    public void FirstStartOpensTheMainWindowAndTheBannerAndCreatesTheSettingsFile()
    {
        string folder = Ui.NewFolder();
        StartAndClose(folder, opened =>
        {
            Assert.Contains(opened, window => window.EndsWith(" Form1"));
            Assert.NotEmpty(Directory.GetFiles(folder));
        });
        Assert.Contains("False", File.ReadAllText(SettingsFile(folder)));
    }

    [Fact]
    public void TheMainWindowHoldsItsControlsAndLoadsTheDefaults()
    {
        string[] controls = { "MainTabs", "HistoryTab", "SettingsTab", "ContractsGrid", "PairsGrid", "LogBox", "TokenBox", "BalanceBox", "ProfitBox", "ConnectButton", "ClientTokenBox", "ClientBalanceBox", "ClientProfitBox", "ClientConnectButton", "CopyTradesCheck", "ModeSelector", "TitleLabel", "StatusLabel", "LimitLabel", "LimitUpDown", "TakeProfitLabel", "TakeProfitUpDown", "ModeCombo", "ManualStakeBox", "StakePercentLabel", "StakePercentUpDown", "OptionsButton", "DateRangeButton", "linkLabelTelegram", "linkLabelWhatsApp" };
        foreach (string name in controls)
        {
            Assert.True(Ui.Run(() => Ui.Get<Control>(name).FindForm() == Ui.Form), name);
        }
        Assert.Equal(11, Ui.Run(() => Ui.Form.ContractsGrid.ColumnCount));
        Assert.Equal(11, Ui.Run(() => Ui.Form.PairsGrid.ColumnCount));
        // Load again, as a first start in an empty folder does, whatever earlier tests set.
        string folder = Ui.NewFolder();
        Directory.SetCurrentDirectory(folder);
        Ui.Run(() => Ui.Call(Ui.Form, "TradingForm_Load", Ui.Form, EventArgs.Empty));
        Directory.SetCurrentDirectory(Ui.Folder);
        Assert.NotEmpty(Directory.GetFiles(folder));
        Assert.False(Ui.Run(() => Ui.Get<CheckBox>("CopyTradesCheck").Checked));
        Assert.Equal(0, Ui.Run(() => Ui.Get<ComboBox>("ModeSelector").SelectedIndex));
        Assert.Equal(0, Ui.Run(() => Ui.Get<ComboBox>("ModeCombo").SelectedIndex));
        Assert.Equal(10m, Ui.Run(() => Ui.Get<NumericUpDown>("LimitUpDown").Value));
        Assert.Equal(10m, Ui.Run(() => Ui.Get<NumericUpDown>("TakeProfitUpDown").Value));
        Assert.Equal(100m, Ui.Run(() => Ui.Get<NumericUpDown>("StakePercentUpDown").Value));
        Ui.WaitFor(() => Regex.IsMatch(Ui.Form.Text, Clock + "$"));
    }

    // Every setting that a first close writes is read back by the next start and written again unchanged.
    [Fact]
    public void SettingsSurviveARestart()
    {
        string folder = Ui.NewFolder();
        StartAndClose(folder);
        string file = SettingsFile(folder);
        string changed = File.ReadAllText(file);
        changed = Regex.Replace(changed, "= False", "= True");
        changed = Regex.Replace(changed, @"= (\d+)\r?$", match => "= " + (match.Groups[1].Value == "0" ? "1" : (int.Parse(match.Groups[1].Value) / 2).ToString()), RegexOptions.Multiline);
        changed = Regex.Replace(changed, @"= (.*[^\d\s].*?)\r?$", match => match.Value.Contains("True") ? match.Value : "= changed-" + match.Groups[1].Value.Length, RegexOptions.Multiline);
        File.WriteAllText(file, changed, new UTF8Encoding(true));
        // Written with a byte-order mark. After a second start and close, the file must match this
        // text exactly.
        Assert.Equal(11, Regex.Matches(changed, "= True").Count);
        StartAndClose(folder);
        Assert.Equal(changed, File.ReadAllText(file));
    }
}
