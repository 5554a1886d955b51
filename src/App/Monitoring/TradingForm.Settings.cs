/*
 * Loads and saves the trading form's settings in an INI file, checks the current UTC time against
 * ten configurable time windows, and handles a few input and display events. On load, the file is
 * created if missing and parsed with IniParser. Each setting is then copied into a control or a
 * time-window field, with a default used when the key lookup returns null. On closing, those same
 * section and key pairs are written back, the file is saved and the process is killed.
 * IsInTimeWindow reads only the TimeWindow fields that Load fills, and the key filters and draw
 * handler are independent event handlers.
 */
using IniParser;
using IniParser.Model;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WebSocket4Net;

namespace App.Monitoring;

public partial class TradingForm : Form
{
    /// <summary>
    /// Holds the parsed settings from Load until FormClosing, which assigns its entries and writes
    /// this same object back to the file. Any entries the closing handler does not assign keep
    /// their loaded values in the saved file. If Load fails before ReadFile returns, this stays
    /// null, the first indexer in FormClosing throws, and the save and the Kill call are both
    /// skipped.
    /// </summary>
    private IniData IniSettings;

    /// <summary>
    /// Chooses which of the two number formats ClientBalanceBox_TextChanged uses when it writes the
    /// client profit.
    /// </summary>
    public bool IsClientCryptoCurrency;

    /// <summary>
    /// Each of the ten windows is an Enabled flag plus Start and End values, counted in minutes
    /// after UTC midnight. Load reads them from their own settings section, FormClosing writes them
    /// back, and IsInTimeWindow compares the current minute against them.
    /// </summary>
    public bool TimeWindow1Enabled;

    public int TimeWindow1Start;

    public int TimeWindow1End;

    public bool TimeWindow2Enabled;

    public int TimeWindow2Start;

    public int TimeWindow2End;

    public bool TimeWindow3Enabled;

    public int TimeWindow3Start;

    public int TimeWindow3End;

    public bool TimeWindow4Enabled;

    public int TimeWindow4Start;

    public int TimeWindow4End;

    public bool TimeWindow5Enabled;

    public int TimeWindow5Start;

    public int TimeWindow5End;

    public bool TimeWindow6Enabled;

    public int TimeWindow6Start;

    public int TimeWindow6End;

    public bool TimeWindow7Enabled;

    public int TimeWindow7Start;

    public int TimeWindow7End;

    public bool TimeWindow8Enabled;

    public int TimeWindow8Start;

    public int TimeWindow8End;

    public bool TimeWindow9Enabled;

    public int TimeWindow9Start;

    public int TimeWindow9End;

    public bool TimeWindow10Enabled;

    public int TimeWindow10Start;

    public int TimeWindow10End;

    /// <summary>
    /// The fields from here through ClientHighestBalance are shared state for the form; of these,
    /// this file reads or writes only BaseValue, ClientToken, SignalToken and ClientHighestBalance.
    /// </summary>
    public int CurrentDayOfYear;

    public double StatsProfit;

    public int StatsTradeCount;

    public int StatsWonCount;

    public int StatsLostCount;

    public double StatsWinPercent;

    public bool FilterByAppId;

    public WebSocket NewSocket;

    public WebSocket ActiveSocket;

    public bool IsSignalAuthorized;

    public bool IsRestarting;

    public bool IsCryptoCurrency;

    public string CurrencyCode;

    public string StartOfDayBalance = "";

    public bool HasStatementBalance;

    public bool IsClientAuthorized;

    public bool IsClientRestarting;

    public string ClientCurrencyCode;

    public bool HasClientStatementBalance;

    private TimeWindowsForm TimeWindowsDialog;

    public StatisticsForm RangeForm;

    private TabControl MainTabs;

    private TextBox ClientProfitBox;

    public Timer ClockTimer;

    private TextBox ClientBalanceBox;

    public TextBox ClientTokenBox;

    private TabPage HistoryTab;

    private TabPage SettingsTab;

    public DataGridView ContractsGrid;

    public DataGridView PairsGrid;

    private ContextMenuStrip PairsMenu;

    private ToolStripMenuItem ClearHistoryItem;

    public TextBox LogBox;

    private TextBox BalanceBox;

    private TextBox ProfitBox;

    private Button ConnectButton;

    private Button ClientConnectButton;

    private Label TitleLabel;

    private Label StatusLabel;

    private Label LimitLabel;

    private Label TakeProfitLabel;

    private Label StakePercentLabel;

    private Button OptionsButton;

    private Button DateRangeButton;

    private LinkLabel linkLabelTelegram;

    private LinkLabel linkLabelWhatsApp;

    private System.ComponentModel.IContainer components;

    public Timer PollTimer;

    public TextBox TokenBox;

    private CheckBox CopyTradesCheck;

    public ComboBox ModeSelector;

    private NumericUpDown TakeProfitUpDown;

    private NumericUpDown LimitUpDown;

    private NumericUpDown StakePercentUpDown;

    public TextBox ManualStakeBox;

    public ComboBox ModeCombo;

    private FileIniDataParser IniFileParser;

    /// <summary>
    /// Reference balance that ClientBalanceBox_TextChanged subtracts from the client balance to get
    /// the client profit. No profit is computed while it equals the sentinel string compared at the
    /// top of that handler.
    /// </summary>
    public string BaseValue;

    /// <summary>
    /// Copied from ClientTokenBox only at the end of a Load that finished without an exception.
    /// Later edits to the box are not reflected here.
    /// </summary>
    public string ClientToken;

    /// <summary>
    /// Copied from TokenBox at the same point as ClientToken, under the same condition.
    /// </summary>
    public string SignalToken;

    /// <summary>
    /// Highest client balance seen so far, kept as text. ClientBalanceBox_TextChanged only ever
    /// replaces it with a larger parsed value.
    /// </summary>
    public string ClientHighestBalance;

    /// <summary>
    /// The parser must exist before TradingForm_Load runs, because Load reads the file through it.
    /// Both dialogs are created once here and kept for the lifetime of the form.
    /// </summary>
    public TradingForm()
    {
        InitializeComponent();
        IniFileParser = new FileIniDataParser();
        TimeWindowsDialog = new TimeWindowsForm();
        RangeForm = new StatisticsForm();
    }

    /// <summary>
    /// Returns true if the current UTC minute of the day lies strictly inside any enabled window,
    /// checking windows 1 to 10 in order and stopping at the first match. Returns false when no
    /// window matches or when anything throws.
    /// </summary>
    public bool IsInTimeWindow()
    {
        try
        {
            // Whole seconds since the Unix epoch, modulo 86400, give the seconds since UTC
            // midnight, and integer division by 60 turns them into minutes. For example, at
            // 13:45:30 UTC the remainder is 49530 and the result is 825.
            int num = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds % 86400 / 60;
            // Both bounds are exclusive. With Start 825 and End 900, the window matches minutes
            // 826 to 899 only. A window whose End is not greater than its Start never matches, and
            // neither does a window left at its default of 0 and 0.
            if (TimeWindow1Enabled && TimeWindow1Start < num && num < TimeWindow1End)
            {
                return true;
            }
            if (TimeWindow2Enabled && TimeWindow2Start < num && num < TimeWindow2End)
            {
                return true;
            }
            if (TimeWindow3Enabled && TimeWindow3Start < num && num < TimeWindow3End)
            {
                return true;
            }
            if (TimeWindow4Enabled && TimeWindow4Start < num && num < TimeWindow4End)
            {
                return true;
            }
            if (TimeWindow5Enabled && TimeWindow5Start < num && num < TimeWindow5End)
            {
                return true;
            }
            if (TimeWindow6Enabled && TimeWindow6Start < num && num < TimeWindow6End)
            {
                return true;
            }
            if (TimeWindow7Enabled && TimeWindow7Start < num && num < TimeWindow7End)
            {
                return true;
            }
            if (TimeWindow8Enabled && TimeWindow8Start < num && num < TimeWindow8End)
            {
                return true;
            }
            if (TimeWindow9Enabled && TimeWindow9Start < num && num < TimeWindow9End)
            {
                return true;
            }
            if (TimeWindow10Enabled && TimeWindow10Start < num && num < TimeWindow10End)
            {
                return true;
            }
            return false;
        }
        catch
        {
            // Any exception is reported as being outside every window rather than passed to the
            // caller.
            return false;
        }
    }

    /// <summary>
    /// Reads every setting in a fixed order and stops at the first failing conversion. Values
    /// assigned before the failure stay in place, later controls and fields keep their designer or
    /// default values, and ClientToken and SignalToken are not set. The error is only logged.
    /// </summary>
    private void TradingForm_Load(object sender, EventArgs e)
    {
        try
        {
            // Creating an empty file on a first run lets ReadFile parse an empty document. Every
            // lookup below then returns null and takes its default.
            if (!File.Exists(StringDecoder.Decode("epĹȮ̰ζҧկسܽ༻᳹")))
            {
                using (File.Create(StringDecoder.Decode("epĹȮ̰ζҧկسܽ༻᳹")))
                {
                }
            }
            IniSettings = IniFileParser.ReadFile(StringDecoder.Decode("epĹȮ̰ζҧկسܽ༻᳹"));
            // The timers start before any setting is applied, so they keep running even if a later
            // conversion throws.
            ClockTimer.Start();
            PollTimer.Start();
            MainTabs.SelectedTab = HistoryTab;
            // A null result from the key lookup means the key is absent, so the control gets its
            // default. Otherwise the stored text is used as is.
            if (IniSettings[StringDecoder.Decode("qūɨͧѯ")][StringDecoder.Decode("ţș˹ήϣҳ")] == null)
            {
                ClientTokenBox.Text = StringDecoder.Decode("5");
            }
            else
            {
                ClientTokenBox.Text = IniSettings[StringDecoder.Decode("qūɨͧѯ")][StringDecoder.Decode("ţș˹ήϣҳ")];
            }
            if (IniSettings[StringDecoder.Decode("qūɨͧѯ")][StringDecoder.Decode("ŕȟ̡Τϥ")] == null)
            {
                TokenBox.Text = StringDecoder.Decode("https://t.me/example_channel");
            }
            else
            {
                TokenBox.Text = IniSettings[StringDecoder.Decode("qūɨͧѯ")][StringDecoder.Decode("ŕȟ̡Τϥ")];
            }
            if (IniSettings[StringDecoder.Decode("qūɨͧѯ")][StringDecoder.Decode("Řȡ̭ΤϢղױ")] == null)
            {
                CopyTradesCheck.Checked = false;
            }
            else
            {
                // bool.Parse accepts only "True" or "False", ignoring case and surrounding
                // whitespace. Any other stored text throws and ends the loading at this point.
                CopyTradesCheck.Checked = bool.Parse(IniSettings[StringDecoder.Decode("qūɨͧѯ")][StringDecoder.Decode("Řȡ̭ΤϢղױ")]);
            }
            if (IniSettings[StringDecoder.Decode("gūɷ\u034Fь")][StringDecoder.Decode("Pźɲͤ")] == null)
            {
                ModeSelector.SelectedIndex = 0;
            }
            else
            {
                // A stored index outside the combo box's item range makes the SelectedIndex setter
                // throw ArgumentOutOfRangeException, which also ends the loading.
                ModeSelector.SelectedIndex = Convert.ToInt32(IniSettings[StringDecoder.Decode("gūɷ\u034Fь")][StringDecoder.Decode("Pźɲͤ")]);
            }
            if (IniSettings[StringDecoder.Decode("gūɷ\u034Fь")][StringDecoder.Decode("Qō")] == null)
            {
                LimitUpDown.Value = 10m;
            }
            else
            {
                // The stored text goes through ParseDouble and then to decimal. A value outside
                // the NumericUpDown's Minimum and Maximum makes the Value setter throw
                // ArgumentOutOfRangeException.
                LimitUpDown.Value = Convert.ToDecimal(ParseDouble(IniSettings[StringDecoder.Decode("gūɷ\u034Fь")][StringDecoder.Decode("Qō")]));
            }
            if (IniSettings[StringDecoder.Decode("gūɷ\u034Fь")][StringDecoder.Decode("Vő")] == null)
            {
                TakeProfitUpDown.Value = 10m;
            }
            else
            {
                TakeProfitUpDown.Value = Convert.ToDecimal(ParseDouble(IniSettings[StringDecoder.Decode("gūɷ\u034Fь")][StringDecoder.Decode("Vő")]));
            }
            // The section literal used here is the same one used for the manual stake, the stake
            // percent and the third time window below. Those entries therefore share one section
            // and are told apart only by their keys.
            if (IniSettings[StringDecoder.Decode("ŗ")][StringDecoder.Decode("Pźɲͤ")] == null)
            {
                ModeCombo.SelectedIndex = 0;
            }
            else
            {
                ModeCombo.SelectedIndex = Convert.ToInt32(IniSettings[StringDecoder.Decode("ŗ")][StringDecoder.Decode("Pźɲͤ")]);
            }
            if (IniSettings[StringDecoder.Decode("ŗ")][StringDecoder.Decode("ŘȠ̪ΩϷҮ")] == null)
            {
                ManualStakeBox.Text = StringDecoder.Decode("0");
            }
            else
            {
                ManualStakeBox.Text = IniSettings[StringDecoder.Decode("ŗ")][StringDecoder.Decode("ŘȠ̪ΩϷҮ")];
            }
            if (IniSettings[StringDecoder.Decode("ŗ")][StringDecoder.Decode("Ŝȥ̥Ϊϲӹ")] == null)
            {
                StakePercentUpDown.Value = 100m;
            }
            else
            {
                StakePercentUpDown.Value = Convert.ToDecimal(ParseDouble(IniSettings[StringDecoder.Decode("ŗ")][StringDecoder.Decode("Ŝȥ̥Ϊϲӹ")]));
            }
            // From here on, each window has its own section holding an enabled key, a start key
            // and an end key. Missing keys fall back to disabled and to 0 and 0, a window that
            // IsInTimeWindow can never match.
            if (IniSettings[StringDecoder.Decode("ŕ")][StringDecoder.Decode("Ŗȥ̠Ϊϥ")] == null)
            {
                TimeWindow1Enabled = false;
            }
            else
            {
                TimeWindow1Enabled = bool.Parse(IniSettings[StringDecoder.Decode("ŕ")][StringDecoder.Decode("Ŗȥ̠Ϊϥ")]);
            }
            if (IniSettings[StringDecoder.Decode("ŕ")][StringDecoder.Decode("PŅȳ͔")] == null)
            {
                TimeWindow1Start = 0;
            }
            else
            {
                TimeWindow1Start = Convert.ToInt32(IniSettings[StringDecoder.Decode("ŕ")][StringDecoder.Decode("PŅȳ͔")]);
            }
            if (IniSettings[StringDecoder.Decode("ŕ")][StringDecoder.Decode("PŅȳͅ")] == null)
            {
                TimeWindow1End = 0;
            }
            else
            {
                TimeWindow1End = Convert.ToInt32(IniSettings[StringDecoder.Decode("ŕ")][StringDecoder.Decode("PŅȳͅ")]);
            }
            if (IniSettings[StringDecoder.Decode("Ŗ")][StringDecoder.Decode("řȢ̮ΩϤӵִ׶")] == null)
            {
                TimeWindow2Enabled = false;
            }
            else
            {
                TimeWindow2Enabled = bool.Parse(IniSettings[StringDecoder.Decode("Ŗ")][StringDecoder.Decode("řȢ̮ΩϤӵִ׶")]);
            }
            if (IniSettings[StringDecoder.Decode("Ŗ")][StringDecoder.Decode("PŅȰ͔")] == null)
            {
                TimeWindow2Start = 0;
            }
            else
            {
                TimeWindow2Start = Convert.ToInt32(IniSettings[StringDecoder.Decode("Ŗ")][StringDecoder.Decode("PŅȰ͔")]);
            }
            if (IniSettings[StringDecoder.Decode("Ŗ")][StringDecoder.Decode("PŅȰͅ")] == null)
            {
                TimeWindow2End = 0;
            }
            else
            {
                TimeWindow2End = Convert.ToInt32(IniSettings[StringDecoder.Decode("Ŗ")][StringDecoder.Decode("PŅȰͅ")]);
            }
            if (IniSettings[StringDecoder.Decode("ŗ")][StringDecoder.Decode("Řȡ̭ΤϢղױ")] == null)
            {
                TimeWindow3Enabled = false;
            }
            else
            {
                TimeWindow3Enabled = bool.Parse(IniSettings[StringDecoder.Decode("ŗ")][StringDecoder.Decode("Řȡ̭ΤϢղױ")]);
            }
            if (IniSettings[StringDecoder.Decode("ŗ")][StringDecoder.Decode("PŅȱ͔")] == null)
            {
                TimeWindow3Start = 0;
            }
            else
            {
                TimeWindow3Start = Convert.ToInt32(IniSettings[StringDecoder.Decode("ŗ")][StringDecoder.Decode("PŅȱ͔")]);
            }
            if (IniSettings[StringDecoder.Decode("ŗ")][StringDecoder.Decode("PŅȱͅ")] == null)
            {
                TimeWindow3End = 0;
            }
            else
            {
                TimeWindow3End = Convert.ToInt32(IniSettings[StringDecoder.Decode("ŗ")][StringDecoder.Decode("PŅȱͅ")]);
            }
            if (IniSettings[StringDecoder.Decode("Ř")][StringDecoder.Decode("ŘḀ̇ΪϲӲ")] == null)
            {
                TimeWindow4Enabled = false;
            }
            else
            {
                TimeWindow4Enabled = bool.Parse(IniSettings[StringDecoder.Decode("Ř")][StringDecoder.Decode("ŘḀ̇ΪϲӲ")]);
            }
            if (IniSettings[StringDecoder.Decode("Ř")][StringDecoder.Decode("PŅȶ͔")] == null)
            {
                TimeWindow4Start = 0;
            }
            else
            {
                TimeWindow4Start = Convert.ToInt32(IniSettings[StringDecoder.Decode("Ř")][StringDecoder.Decode("PŅȶ͔")]);
            }
            if (IniSettings[StringDecoder.Decode("Ř")][StringDecoder.Decode("PŅȶͅ")] == null)
            {
                TimeWindow4End = 0;
            }
            else
            {
                TimeWindow4End = Convert.ToInt32(IniSettings[StringDecoder.Decode("Ř")][StringDecoder.Decode("PŅȶͅ")]);
            }
            if (IniSettings[StringDecoder.Decode("ř")][StringDecoder.Decode("řȥ̤ΧϾӲԹࠞ")] == null)
            {
                TimeWindow5Enabled = false;
            }
            else
            {
                TimeWindow5Enabled = bool.Parse(IniSettings[StringDecoder.Decode("ř")][StringDecoder.Decode("řȥ̤ΧϾӲԹࠞ")]);
            }
            if (IniSettings[StringDecoder.Decode("ř")][StringDecoder.Decode("PŅȷ͔")] == null)
            {
                TimeWindow5Start = 0;
            }
            else
            {
                TimeWindow5Start = Convert.ToInt32(IniSettings[StringDecoder.Decode("ř")][StringDecoder.Decode("PŅȷ͔")]);
            }
            if (IniSettings[StringDecoder.Decode("ř")][StringDecoder.Decode("PŅȷͅ")] == null)
            {
                TimeWindow5End = 0;
            }
            else
            {
                TimeWindow5End = Convert.ToInt32(IniSettings[StringDecoder.Decode("ř")][StringDecoder.Decode("PŅȷͅ")]);
            }
            if (IniSettings[StringDecoder.Decode("Ś")][StringDecoder.Decode("řȣ̯ΰϬѼԨ")] == null)
            {
                TimeWindow6Enabled = false;
            }
            else
            {
                TimeWindow6Enabled = bool.Parse(IniSettings[StringDecoder.Decode("Ś")][StringDecoder.Decode("řȣ̯ΰϬѼԨ")]);
            }
            if (IniSettings[StringDecoder.Decode("Ś")][StringDecoder.Decode("PŅȴ͔")] == null)
            {
                TimeWindow6Start = 0;
            }
            else
            {
                TimeWindow6Start = Convert.ToInt32(IniSettings[StringDecoder.Decode("Ś")][StringDecoder.Decode("PŅȴ͔")]);
            }
            if (IniSettings[StringDecoder.Decode("Ś")][StringDecoder.Decode("PŅȴͅ")] == null)
            {
                TimeWindow6End = 0;
            }
            else
            {
                TimeWindow6End = Convert.ToInt32(IniSettings[StringDecoder.Decode("Ś")][StringDecoder.Decode("PŅȴͅ")]);
            }
            if (IniSettings[StringDecoder.Decode("ś")][StringDecoder.Decode("ŘȱΪϥҲ")] == null)
            {
                TimeWindow7Enabled = false;
            }
            else
            {
                TimeWindow7Enabled = bool.Parse(IniSettings[StringDecoder.Decode("ś")][StringDecoder.Decode("ŘȱΪϥҲ")]);
            }
            if (IniSettings[StringDecoder.Decode("ś")][StringDecoder.Decode("PŅȵ͔")] == null)
            {
                TimeWindow7Start = 0;
            }
            else
            {
                TimeWindow7Start = Convert.ToInt32(IniSettings[StringDecoder.Decode("ś")][StringDecoder.Decode("PŅȵ͔")]);
            }
            if (IniSettings[StringDecoder.Decode("ś")][StringDecoder.Decode("PŅȵͅ")] == null)
            {
                TimeWindow7End = 0;
            }
            else
            {
                TimeWindow7End = Convert.ToInt32(IniSettings[StringDecoder.Decode("ś")][StringDecoder.Decode("PŅȵͅ")]);
            }
            if (IniSettings[StringDecoder.Decode("Ŝ")][StringDecoder.Decode("ŘȱΪϥҲ")] == null)
            {
                TimeWindow8Enabled = false;
            }
            else
            {
                TimeWindow8Enabled = bool.Parse(IniSettings[StringDecoder.Decode("Ŝ")][StringDecoder.Decode("ŘȱΪϥҲ")]);
            }
            if (IniSettings[StringDecoder.Decode("Ŝ")][StringDecoder.Decode("PŅȺ͔")] == null)
            {
                TimeWindow8Start = 0;
            }
            else
            {
                TimeWindow8Start = Convert.ToInt32(IniSettings[StringDecoder.Decode("Ŝ")][StringDecoder.Decode("PŅȺ͔")]);
            }
            if (IniSettings[StringDecoder.Decode("Ŝ")][StringDecoder.Decode("PŅȺͅ")] == null)
            {
                TimeWindow8End = 0;
            }
            else
            {
                TimeWindow8End = Convert.ToInt32(IniSettings[StringDecoder.Decode("Ŝ")][StringDecoder.Decode("PŅȺͅ")]);
            }
            if (IniSettings[StringDecoder.Decode("ŝ")][StringDecoder.Decode("ŘȲ̱ΡϥӲӵָ")] == null)
            {
                TimeWindow9Enabled = false;
            }
            else
            {
                TimeWindow9Enabled = bool.Parse(IniSettings[StringDecoder.Decode("ŝ")][StringDecoder.Decode("ŘȲ̱ΡϥӲӵָ")]);
            }
            if (IniSettings[StringDecoder.Decode("ŝ")][StringDecoder.Decode("PŅȻ͔")] == null)
            {
                TimeWindow9Start = 0;
            }
            else
            {
                TimeWindow9Start = Convert.ToInt32(IniSettings[StringDecoder.Decode("ŝ")][StringDecoder.Decode("PŅȻ͔")]);
            }
            if (IniSettings[StringDecoder.Decode("ŝ")][StringDecoder.Decode("PŅȻͅ")] == null)
            {
                TimeWindow9End = 0;
            }
            else
            {
                TimeWindow9End = Convert.ToInt32(IniSettings[StringDecoder.Decode("ŝ")][StringDecoder.Decode("PŅȻͅ")]);
            }
            if (IniSettings[StringDecoder.Decode("Ş")][StringDecoder.Decode("řȡ̯ΰϫұ")] == null)
            {
                TimeWindow10Enabled = false;
            }
            else
            {
                TimeWindow10Enabled = bool.Parse(IniSettings[StringDecoder.Decode("Ş")][StringDecoder.Decode("řȡ̯ΰϫұ")]);
            }
            if (IniSettings[StringDecoder.Decode("Ş")][StringDecoder.Decode("QłȲ̲є")] == null)
            {
                TimeWindow10Start = 0;
            }
            else
            {
                TimeWindow10Start = Convert.ToInt32(IniSettings[StringDecoder.Decode("Ş")][StringDecoder.Decode("QłȲ̲є")]);
            }
            if (IniSettings[StringDecoder.Decode("Ş")][StringDecoder.Decode("QłȲ̲х")] == null)
            {
                TimeWindow10End = 0;
            }
            else
            {
                TimeWindow10End = Convert.ToInt32(IniSettings[StringDecoder.Decode("Ş")][StringDecoder.Decode("QłȲ̲х")]);
            }
            // These copies are taken only once every setting above has loaded without an
            // exception.
            ClientToken = ClientTokenBox.Text;
            SignalToken = TokenBox.Text;
        }
        catch (Exception ex)
        {
            // The exception is captured in a local so that the delegate passed to Invoke logs that
            // exact instance on the UI thread.
            Exception ex2 = ex;
            Invoke(new Action(delegate
            {
                Program.LogMessage(ex2.ToString());
            }));
        }
    }

    /// <summary>
    /// Stops the timers, writes every control value and window field back under the same section
    /// and key pairs that Load reads, saves the file, and ends the process. If any step throws, the
    /// rest is skipped, the error is logged, and the form continues closing normally, because
    /// e.Cancel is never set.
    /// </summary>
    private void TradingForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        try
        {
            // The timers are stopped before the settings are collected, so no tick can change a
            // control while its value is being written.
            ClockTimer.Stop();
            PollTimer.Stop();
            IniSettings[StringDecoder.Decode("qūɨͧѯ")][StringDecoder.Decode("ţș˹ήϣҳ")] = ClientTokenBox.Text;
            IniSettings[StringDecoder.Decode("qūɨͧѯ")][StringDecoder.Decode("ŕȟ̡Τϥ")] = TokenBox.Text;
            IniSettings[StringDecoder.Decode("qūɨͧѯ")][StringDecoder.Decode("Řȡ̭ΤϢղױ")] = CopyTradesCheck.Checked.ToString();
            IniSettings[StringDecoder.Decode("gūɷ\u034Fь")][StringDecoder.Decode("Pźɲͤ")] = ModeSelector.SelectedIndex.ToString();
            // decimal.ToString uses the current culture's separator, and Load reads this text back
            // through ParseDouble.
            IniSettings[StringDecoder.Decode("gūɷ\u034Fь")][StringDecoder.Decode("Qō")] = LimitUpDown.Value.ToString();
            IniSettings[StringDecoder.Decode("gūɷ\u034Fь")][StringDecoder.Decode("Vő")] = TakeProfitUpDown.Value.ToString();
            IniSettings[StringDecoder.Decode("ŗ")][StringDecoder.Decode("Pźɲͤ")] = ModeCombo.SelectedIndex.ToString();
            IniSettings[StringDecoder.Decode("ŗ")][StringDecoder.Decode("ŘȠ̪ΩϷҮ")] = ManualStakeBox.Text;
            IniSettings[StringDecoder.Decode("ŗ")][StringDecoder.Decode("Ŝȥ̥Ϊϲӹ")] = StakePercentUpDown.Value.ToString();
            IniSettings[StringDecoder.Decode("ŕ")][StringDecoder.Decode("Ŗȥ̠Ϊϥ")] = TimeWindow1Enabled.ToString();
            IniSettings[StringDecoder.Decode("ŕ")][StringDecoder.Decode("PŅȳ͔")] = TimeWindow1Start.ToString();
            IniSettings[StringDecoder.Decode("ŕ")][StringDecoder.Decode("PŅȳͅ")] = TimeWindow1End.ToString();
            IniSettings[StringDecoder.Decode("Ŗ")][StringDecoder.Decode("řȢ̮ΩϤӵִ׶")] = TimeWindow2Enabled.ToString();
            IniSettings[StringDecoder.Decode("Ŗ")][StringDecoder.Decode("PŅȰ͔")] = TimeWindow2Start.ToString();
            IniSettings[StringDecoder.Decode("Ŗ")][StringDecoder.Decode("PŅȰͅ")] = TimeWindow2End.ToString();
            IniSettings[StringDecoder.Decode("ŗ")][StringDecoder.Decode("Řȡ̭ΤϢղױ")] = TimeWindow3Enabled.ToString();
            IniSettings[StringDecoder.Decode("ŗ")][StringDecoder.Decode("PŅȱ͔")] = TimeWindow3Start.ToString();
            IniSettings[StringDecoder.Decode("ŗ")][StringDecoder.Decode("PŅȱͅ")] = TimeWindow3End.ToString();
            IniSettings[StringDecoder.Decode("Ř")][StringDecoder.Decode("ŘḀ̇ΪϲӲ")] = TimeWindow4Enabled.ToString();
            IniSettings[StringDecoder.Decode("Ř")][StringDecoder.Decode("PŅȶ͔")] = TimeWindow4Start.ToString();
            IniSettings[StringDecoder.Decode("Ř")][StringDecoder.Decode("PŅȶͅ")] = TimeWindow4End.ToString();
            IniSettings[StringDecoder.Decode("ř")][StringDecoder.Decode("řȥ̤ΧϾӲԹࠞ")] = TimeWindow5Enabled.ToString();
            IniSettings[StringDecoder.Decode("ř")][StringDecoder.Decode("PŅȷ͔")] = TimeWindow5Start.ToString();
            IniSettings[StringDecoder.Decode("ř")][StringDecoder.Decode("PŅȷͅ")] = TimeWindow5End.ToString();
            IniSettings[StringDecoder.Decode("Ś")][StringDecoder.Decode("řȣ̯ΰϬѼԨ")] = TimeWindow6Enabled.ToString();
            IniSettings[StringDecoder.Decode("Ś")][StringDecoder.Decode("PŅȴ͔")] = TimeWindow6Start.ToString();
            IniSettings[StringDecoder.Decode("Ś")][StringDecoder.Decode("PŅȴͅ")] = TimeWindow6End.ToString();
            IniSettings[StringDecoder.Decode("ś")][StringDecoder.Decode("ŘȱΪϥҲ")] = TimeWindow7Enabled.ToString();
            IniSettings[StringDecoder.Decode("ś")][StringDecoder.Decode("PŅȵ͔")] = TimeWindow7Start.ToString();
            IniSettings[StringDecoder.Decode("ś")][StringDecoder.Decode("PŅȵͅ")] = TimeWindow7End.ToString();
            IniSettings[StringDecoder.Decode("Ŝ")][StringDecoder.Decode("ŘȱΪϥҲ")] = TimeWindow8Enabled.ToString();
            IniSettings[StringDecoder.Decode("Ŝ")][StringDecoder.Decode("PŅȺ͔")] = TimeWindow8Start.ToString();
            IniSettings[StringDecoder.Decode("Ŝ")][StringDecoder.Decode("PŅȺͅ")] = TimeWindow8End.ToString();
            IniSettings[StringDecoder.Decode("ŝ")][StringDecoder.Decode("ŘȲ̱ΡϥӲӵָ")] = TimeWindow9Enabled.ToString();
            IniSettings[StringDecoder.Decode("ŝ")][StringDecoder.Decode("PŅȻ͔")] = TimeWindow9Start.ToString();
            IniSettings[StringDecoder.Decode("ŝ")][StringDecoder.Decode("PŅȻͅ")] = TimeWindow9End.ToString();
            IniSettings[StringDecoder.Decode("Ş")][StringDecoder.Decode("řȡ̯ΰϫұ")] = TimeWindow10Enabled.ToString();
            IniSettings[StringDecoder.Decode("Ş")][StringDecoder.Decode("QłȲ̲є")] = TimeWindow10Start.ToString();
            IniSettings[StringDecoder.Decode("Ş")][StringDecoder.Decode("QłȲ̲х")] = TimeWindow10End.ToString();
            // The file is written only after every entry has been assigned, so a failure in an
            // earlier assignment leaves the file on disk unchanged.
            IniFileParser.WriteFile(StringDecoder.Decode("epĹȮ̰ζҧկسܽ༻᳹"), IniSettings);
            ClockTimer.Dispose();
            PollTimer.Dispose();
            // Killing the process ends it right away, so nothing after this handler runs,
            // including the rest of the form's closing and disposal.
            Process.GetCurrentProcess().Kill();
        }
        catch (Exception ex)
        {
            Exception ex2 = ex;
            Invoke(new Action(delegate
            {
                Program.LogMessage(ex2.ToString());
            }));
        }
    }

    /// <summary>
    /// KeyPress filter for a numeric text box. It lets through digits, backspace, comma and period,
    /// and marks every other character as handled so that it is not inserted.
    /// </summary>
    private void FilterNumericKeyPressFirst(object sender, KeyPressEventArgs e)
    {
        // '/' and ':' are the characters just before '0' and just after '9', so this branch covers
        // every key that is not a digit.
        if (e.KeyChar <= '/' || e.KeyChar >= ':')
        {
            if (e.KeyChar != '\b' && e.KeyChar != ',' && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }
        // This check runs after the filter, so a period is accepted and then inserted as a comma.
        // For example, typing "1.5" puts "1,5" into the box.
        if (e.KeyChar == '.')
        {
            e.KeyChar = ',';
        }
    }

    /// <summary>
    /// Identical to FilterNumericKeyPressFirst. Any change to the allowed keys has to be made in
    /// all seven of these handlers.
    /// </summary>
    private void FilterNumericKeyPressSecond(object sender, KeyPressEventArgs e)
    {
        if (e.KeyChar <= '/' || e.KeyChar >= ':')
        {
            if (e.KeyChar != '\b' && e.KeyChar != ',' && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }
        if (e.KeyChar == '.')
        {
            e.KeyChar = ',';
        }
    }

    /// <summary>
    /// Same key rule as FilterNumericKeyPressFirst: digits, backspace and comma pass, a period
    /// becomes a comma, and everything else is blocked.
    /// </summary>
    private void FilterNumericKeyPressThird(object sender, KeyPressEventArgs e)
    {
        if (e.KeyChar <= '/' || e.KeyChar >= ':')
        {
            if (e.KeyChar != '\b' && e.KeyChar != ',' && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }
        if (e.KeyChar == '.')
        {
            e.KeyChar = ',';
        }
    }

    /// <summary>
    /// Same key rule as FilterNumericKeyPressFirst.
    /// </summary>
    private void FilterNumericKeyPressFourth(object sender, KeyPressEventArgs e)
    {
        if (e.KeyChar <= '/' || e.KeyChar >= ':')
        {
            if (e.KeyChar != '\b' && e.KeyChar != ',' && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }
        if (e.KeyChar == '.')
        {
            e.KeyChar = ',';
        }
    }

    /// <summary>
    /// Same key rule as FilterNumericKeyPressFirst.
    /// </summary>
    private void FilterNumericKeyPressFifth(object sender, KeyPressEventArgs e)
    {
        if (e.KeyChar <= '/' || e.KeyChar >= ':')
        {
            if (e.KeyChar != '\b' && e.KeyChar != ',' && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }
        if (e.KeyChar == '.')
        {
            e.KeyChar = ',';
        }
    }

    /// <summary>
    /// Same key rule as FilterNumericKeyPressFirst.
    /// </summary>
    private void FilterNumericKeyPressSixth(object sender, KeyPressEventArgs e)
    {
        if (e.KeyChar <= '/' || e.KeyChar >= ':')
        {
            if (e.KeyChar != '\b' && e.KeyChar != ',' && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }
        if (e.KeyChar == '.')
        {
            e.KeyChar = ',';
        }
    }

    /// <summary>
    /// Same key rule as FilterNumericKeyPressFirst.
    /// </summary>
    private void FilterNumericKeyPressSeventh(object sender, KeyPressEventArgs e)
    {
        if (e.KeyChar <= '/' || e.KeyChar >= ':')
        {
            if (e.KeyChar != '\b' && e.KeyChar != ',' && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }
        if (e.KeyChar == '.')
        {
            e.KeyChar = ',';
        }
    }

    /// <summary>
    /// Colours the client profit box from its own text. It turns red when the text contains the
    /// string that StringDecoder.Decode returns for the literal below, and green otherwise. The
    /// colour is updated on every text change, including the ones ClientBalanceBox_TextChanged
    /// makes.
    /// </summary>
    private void ClientProfitBox_TextChanged(object sender, EventArgs e)
    {
        try
        {
            if (ClientProfitBox.Text.Contains(StringDecoder.Decode(",")))
            {
                ClientProfitBox.BackColor = Color.Red;
            }
            else
            {
                ClientProfitBox.BackColor = Color.Green;
            }
        }
        catch (Exception ex)
        {
            Exception ex2 = ex;
            Invoke(new Action(delegate
            {
                Program.LogMessage(ex2.ToString());
            }));
        }
    }

    /// <summary>
    /// Runs whenever the client balance text changes. It updates the client profit box and raises
    /// ClientHighestBalance when the new balance is larger, and any parse failure is only logged.
    /// </summary>
    private void ClientBalanceBox_TextChanged(object sender, EventArgs e)
    {
        try
        {
            // While BaseValue equals this sentinel, the profit box is left alone, but the
            // highest-balance check below still runs.
            if (BaseValue != StringDecoder.Decode("aîíɷϼѺҴ"))
            {
                if (IsClientCryptoCurrency)
                {
                    Invoke(new Action(delegate
                    {
                        // The profit is the parsed balance minus the parsed BaseValue. For
                        // example, a balance of 1050.5 against a BaseValue of 1000 gives 50.5,
                        // formatted with the crypto-currency format string.
                        ClientProfitBox.Text = (ParseDouble(ClientBalanceBox.Text) - ParseDouble(BaseValue)).ToString(StringDecoder.Decode("4ů"));
                    }));
                }
                else
                {
                    Invoke(new Action(delegate
                    {
                        // Same subtraction, formatted with the other format string, which is used
                        // when IsClientCryptoCurrency is false.
                        ClientProfitBox.Text = (ParseDouble(ClientBalanceBox.Text) - ParseDouble(BaseValue)).ToString(StringDecoder.Decode("4ĭȲ̱"));
                    }));
                }
            }
            // Both values go through ParseDouble. For example, with a stored high of 1000 and a
            // new balance of 1050.5, the stored text becomes "1050.5"; a balance of 990 leaves it
            // at 1000.
            if (ParseDouble(ClientHighestBalance) < ParseDouble(ClientBalanceBox.Text))
            {
                ClientHighestBalance = ClientBalanceBox.Text;
            }
        }
        catch (Exception ex)
        {
            Exception ex2 = ex;
            Invoke(new Action(delegate
            {
                Program.LogMessage(ex2.ToString());
            }));
        }
    }

    /// <summary>
    /// Owner-draw handler for combo box items. It paints the standard background and then the item
    /// text centred both ways, using the combo box's font.
    /// </summary>
    private void DrawModeItem(object sender, DrawItemEventArgs e)
    {
        try
        {
            if (sender is ComboBox comboBox)
            {
                e.DrawBackground();
                // An index below 0 means there is no item to draw, so only the background is
                // painted.
                if (e.Index >= 0)
                {
                    using StringFormat stringFormat = new StringFormat();
                    stringFormat.LineAlignment = StringAlignment.Center;
                    stringFormat.Alignment = StringAlignment.Center;
                    using Brush foreBrush = new SolidBrush(comboBox.ForeColor);
                    Brush brush = foreBrush;
                    // Selected items use the system highlight text colour so the text stays
                    // readable on the highlighted background. Other items use the combo box's
                    // ForeColor.
                    if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                    {
                        brush = SystemBrushes.HighlightText;
                    }
                    // The item object's ToString result is the text that is drawn, and e.Bounds
                    // limits the drawing to this item's rectangle.
                    e.Graphics.DrawString(comboBox.Items[e.Index].ToString(), comboBox.Font, brush, e.Bounds, stringFormat);
                }
            }
        }
        catch
        {
        }
    }
}
