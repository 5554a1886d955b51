/*
 * Handles the form's link clicks, which open external links through the OS shell, and a set of
 * no-argument helpers used by the rest of the form. Those helpers send fixed decoded texts over
 * two WebSocket connections, NewSocket with SignalToken and ActiveSocket with ClientToken. Others
 * rewrite the profit boxes as a balance minus a baseline, write settings to the log, clear or
 * scroll the grids, or forward to connect and send methods. InitializeComponent builds every
 * control, places it and wires the event handlers and timers those helpers feed. The nested
 * classes are JSON shapes that Newtonsoft.Json maps to and from socket messages.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Runtime;
using System.Windows.Forms;
using WebSocket4Net;

namespace App.Monitoring
{
    public partial class TradingForm : Form
    {
        /// <summary>
        /// default(decimal) is 0m. The field is static and writable, so any assignment to it
        /// changes the value seen by every TradingForm.
        /// </summary>
        public static decimal DefaultDecimal = default(decimal);

        /// <summary>
        /// Read once, when the type is initialized, from the culture active at that moment. A later
        /// culture change in the process does not refresh it, and under a comma-decimal culture it
        /// holds a comma.
        /// </summary>
        public static string DecimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

        /// <summary>
        /// Both link labels share this handler, and the case is chosen from the sender's Name.
        /// InitializeComponent sets the Names to exactly these two strings, so a label with any
        /// other Name does nothing.
        /// </summary>
        private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // An exception from casting the sender or starting the shell handler is caught and
            // dropped, so a link that cannot open leaves the form running with no message.
            try
            {
                switch (((LinkLabel)sender).Name)
                {
                    case "linkLabelTelegram":
                        OpenUrl("https://t.me/example_channel");
                        break;
                    case "linkLabelWhatsApp":
                        OpenUrl("https://wa.me/15550100000");
                        break;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// UseShellExecute = true makes the OS open the string with its registered handler, a
        /// browser for a web address. With false, Process.Start would try to run the text as an
        /// executable. Process.Start can return null when the handler hands off to an already
        /// running process, so callers should not rely on a Process object.
        /// </summary>
        public static Process OpenUrl(string url)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo
            {
                FileName = url,
                UseShellExecute = true
            };
            return Process.Start(startInfo);
        }

        /// <summary>
        /// Sends a decoded prefix, then SignalToken, then a decoded suffix on NewSocket.
        /// SendActiveAuthorize uses the same two fragments with ClientToken on ActiveSocket, so
        /// both connections get the same message shape with different tokens.
        /// </summary>
        private void SendNewAuthorize()
        {
            NewSocket.Send(StringDecoder.Decode(" dx| Sbyȩƺɼɼɔʕ ͗̚ύδψυ ") + SignalToken + StringDecoder.Decode(" ż"));
        }

        private void InvokeConnectAsync()
        {
            ConnectAsync();
        }

        /// <summary>
        /// Sends the same decoded text as SendActiveRequestA, but on NewSocket. The B and C
        /// variants below mirror their Active counterparts the same way.
        /// </summary>
        private void SendNewRequestA()
        {
            NewSocket.Send(StringDecoder.Decode(" d Ʀɭɶɪɂʙƺȴȫ Ȥȣ ͗̚ύδψυ "));
        }

        private void SendNewRequestB()
        {
            NewSocket.Send(StringDecoder.Decode(" \"d* ȧɲɺɲɋʁʋȪȴȡȞ"));
        }

        private void SendNewRequestC()
        {
            NewSocket.Send(StringDecoder.Decode(" ,d Ʀɭɶɪɓʶɒ"));
        }

        /// <summary>
        /// TakeProfitUpDown.Value is a decimal rendered in the current culture, so its separator
        /// matches DecimalSeparator. LogFirstSetting appends the same decoded suffix after
        /// LimitUpDown.Value.
        /// </summary>
        private void LogSecondSetting()
        {
            Program.LogMessage(StringDecoder.Decode("5ĭȨ̨έ̗̔ς͖͖͇͙͙̓̂́̑ͮ͌̏͊ͪͤͪ͒͗͋̂ͪͬͭ͗ͩ͂̚͘̕͝͠͞ͅ  ") + TakeProfitUpDown.Value.ToString() + StringDecoder.Decode("#ħȡ"));
        }

        private void LogFirstSetting()
        {
            Program.LogMessage(StringDecoder.Decode("(ĭȨ̨έ̗̔ς͖͖͇͙͙̓̂́̑ͮ͌̏͊ͪͤͪ͒͗͋̂̚͘Ꜵᷝ ͚͌̓͌͐̊͗̓ͣ́̚   ") + LimitUpDown.Value.ToString() + StringDecoder.Decode("#ħȡ"));
        }

        /// <summary>
        /// Subtracts ParseDouble(StartOfDayBalance) from ParseDouble(BalanceBox.Text). If those
        /// return 1050 and 1000, the result 50 is rendered with the decoded format. Assigning
        /// ProfitBox.Text raises ProfitBox_TextChanged, which InitializeComponent wires.
        /// </summary>
        private void UpdateDifferenceB()
        {
            ProfitBox.Text = (ParseDouble(BalanceBox.Text) - ParseDouble(StartOfDayBalance)).ToString(StringDecoder.Decode(""));
        }

        /// <summary>
        /// Same difference as UpdateDifferenceB; only the format string passed to ToString differs.
        /// UpdateDifferenceB2 and UpdateDifferenceBFormatted2 repeat this pair.
        /// </summary>
        private void UpdateDifferenceBFormatted()
        {
            ProfitBox.Text = (ParseDouble(BalanceBox.Text) - ParseDouble(StartOfDayBalance)).ToString(StringDecoder.Decode("4ĭȲ̱"));
        }

        /// <summary>
        /// Logs StartOfDayBalance after a decoded prefix. LogBaseValue uses the same prefix for
        /// BaseValue.
        /// </summary>
        private void LogStartOfDayBalance()
        {
            Program.LogMessage(StringDecoder.Decode("7ĭȨ̨έ̗̔ς͖͖͇͙͙̓̂́̑ͮ͌̏͊ͪͤͪ͒͗͋̂ͪͬͭ͗ͩ͂̚͘̕͝͡   ") + StartOfDayBalance);
        }

        private void InvokeConnectAsync2()
        {
            ConnectAsync();
        }

        /// <summary>
        /// ActiveSocket counterpart of SendNewAuthorize, carrying ClientToken in place of
        /// SignalToken.
        /// </summary>
        private void SendActiveAuthorize()
        {
            ActiveSocket.Send(StringDecoder.Decode(" dx| Sbyȩƺɼɼɔʕ ͗̚ύδψυ ") + ClientToken + StringDecoder.Decode(" ż"));
        }

        private void InvokeConnectSocket()
        {
            ConnectSocket();
        }

        private void SendActiveRequestA()
        {
            ActiveSocket.Send(StringDecoder.Decode(" d Ʀɭɶɪɂʙƺȴȫ Ȥȣ ͗̚ύδψυ "));
        }

        private void SendActiveRequestB()
        {
            ActiveSocket.Send(StringDecoder.Decode(" \"d* ȧɲɺɲɋʁʋȪȴȡȞ"));
        }

        private void SendActiveRequestC()
        {
            ActiveSocket.Send(StringDecoder.Decode(" ,d Ʀɭɶɪɓʶɒ"));
        }

        /// <summary>
        /// Setting FirstDisplayedCell to the last row's first cell scrolls the grid to its bottom
        /// row. This needs at least one row, since Count - 1 must be a valid index.
        /// </summary>
        private void ScrollPairsToEnd()
        {
            PairsGrid.FirstDisplayedCell = PairsGrid.Rows[PairsGrid.Rows.Count - 1].Cells[0];
        }

        /// <summary>
        /// Client-side twin of UpdateDifferenceB: ClientBalanceBox minus BaseValue, written to
        /// ClientProfitBox. That assignment raises ClientProfitBox_TextChanged.
        /// </summary>
        private void UpdateDifferenceA()
        {
            ClientProfitBox.Text = (ParseDouble(ClientBalanceBox.Text) - ParseDouble(BaseValue)).ToString(StringDecoder.Decode(""));
        }

        private void UpdateDifferenceAFormatted()
        {
            ClientProfitBox.Text = (ParseDouble(ClientBalanceBox.Text) - ParseDouble(BaseValue)).ToString(StringDecoder.Decode("4ĭȲ̱"));
        }

        private void LogBaseValue()
        {
            Program.LogMessage(StringDecoder.Decode("7ĭȨ̨έ̗̔ς͖͖͇͙͙̓̂́̑ͮ͌̏͊ͪͤͪ͒͗͋̂ͪͬͭ͗ͩ͂̚͘̕͝͡   ") + BaseValue);
        }

        /// <summary>
        /// Same computation and format as UpdateDifferenceA. UpdateDifferenceAFormatted2 likewise
        /// matches UpdateDifferenceAFormatted.
        /// </summary>
        private void UpdateDifferenceA2()
        {
            ClientProfitBox.Text = (ParseDouble(ClientBalanceBox.Text) - ParseDouble(BaseValue)).ToString(StringDecoder.Decode(""));
        }

        private void UpdateDifferenceAFormatted2()
        {
            ClientProfitBox.Text = (ParseDouble(ClientBalanceBox.Text) - ParseDouble(BaseValue)).ToString(StringDecoder.Decode("4ĭȲ̱"));
        }

        private void InvokeConnectSocket2()
        {
            ConnectSocket();
        }

        /// <summary>
        /// InitializeComponent sets no DataSource, so the rows belong to the grid itself and Clear
        /// removes them all.
        /// </summary>
        private void ClearPairsGrid()
        {
            PairsGrid.Rows.Clear();
        }

        private void ClearContractsGrid()
        {
            ContractsGrid.Rows.Clear();
        }

        /// <summary>
        /// PerformClick raises ClientConnectButton_Click as if the user pressed the button.
        /// WinForms does this only while the button is enabled and visible. ClickStartButton2
        /// behaves identically.
        /// </summary>
        private void ClickStartButton()
        {
            ClientConnectButton.PerformClick();
        }

        private void ClickStartButton2()
        {
            ClientConnectButton.PerformClick();
        }

        private void InvokeConnectSocket3()
        {
            ConnectSocket();
        }

        /// <summary>
        /// Forwards to SendDailyRange2, while InvokeSendDailyRange forwards to SendDailyRange. The
        /// InvokeConnect helpers forward to ConnectAsync or ConnectSocket the same way.
        /// </summary>
        private void InvokeSendDailyRange2()
        {
            SendDailyRange2();
        }

        private void InvokeSendDailyRange()
        {
            SendDailyRange();
        }

        private void InvokeConnectAsync3()
        {
            ConnectAsync();
        }

        private void UpdateDifferenceB2()
        {
            ProfitBox.Text = (ParseDouble(BalanceBox.Text) - ParseDouble(StartOfDayBalance)).ToString(StringDecoder.Decode(""));
        }

        private void UpdateDifferenceBFormatted2()
        {
            ProfitBox.Text = (ParseDouble(BalanceBox.Text) - ParseDouble(StartOfDayBalance)).ToString(StringDecoder.Decode("4ĭȲ̱"));
        }

        /// <summary>
        /// Creates every control at fixed pixel positions and wires its handlers, with layout
        /// suspended until the end so it runs once. The five caption labels are locals, reachable
        /// only through Controls. Both grids receive the same eleven headers, each column named by
        /// its header text, and both sort with CompareByValue. StakePercentUpDown allows up to 1000
        /// while the other NumericUpDowns keep the default maximum of 100. ClockTimer ticks every
        /// second and PollTimer every ten seconds into DailyTimer_Tick. Neither timer is enabled
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TradingForm));
            components = new Container();
            Label signalLabel = new Label();
            Label clientLabel = new Label();
            Label tokenLabel = new Label();
            Label balanceLabel = new Label();
            Label profitLabel = new Label();
            MainTabs = new TabControl();
            HistoryTab = new TabPage();
            SettingsTab = new TabPage();
            ContractsGrid = new DataGridView();
            PairsGrid = new DataGridView();
            PairsMenu = new ContextMenuStrip(components);
            ClearHistoryItem = new ToolStripMenuItem();
            LogBox = new TextBox();
            TokenBox = new TextBox();
            BalanceBox = new TextBox();
            ProfitBox = new TextBox();
            ConnectButton = new Button();
            ClientTokenBox = new TextBox();
            ClientBalanceBox = new TextBox();
            ClientProfitBox = new TextBox();
            ClientConnectButton = new Button();
            CopyTradesCheck = new CheckBox();
            ModeSelector = new ComboBox();
            TitleLabel = new Label();
            StatusLabel = new Label();
            LimitLabel = new Label();
            LimitUpDown = new NumericUpDown();
            TakeProfitLabel = new Label();
            TakeProfitUpDown = new NumericUpDown();
            ModeCombo = new ComboBox();
            ManualStakeBox = new TextBox();
            StakePercentLabel = new Label();
            StakePercentUpDown = new NumericUpDown();
            OptionsButton = new Button();
            DateRangeButton = new Button();
            linkLabelTelegram = new LinkLabel();
            linkLabelWhatsApp = new LinkLabel();
            ClockTimer = new Timer(components);
            PollTimer = new Timer(components);
            SuspendLayout();
            tokenLabel.AutoSize = true;
            tokenLabel.Location = new Point(90, 6);
            tokenLabel.Text = "Token";
            balanceLabel.AutoSize = true;
            balanceLabel.Location = new Point(360, 6);
            balanceLabel.Text = "Balance";
            profitLabel.AutoSize = true;
            profitLabel.Location = new Point(460, 6);
            profitLabel.Text = "Profit";
            signalLabel.AutoSize = true;
            signalLabel.Location = new Point(8, 27);
            signalLabel.Text = "Signal";
            TokenBox.Location = new Point(90, 24);
            TokenBox.Name = "TokenBox";
            TokenBox.Size = new Size(260, 20);
            TokenBox.TextChanged += TokenBox_TextChanged;
            BalanceBox.Location = new Point(360, 24);
            BalanceBox.Name = "BalanceBox";
            BalanceBox.ReadOnly = true;
            BalanceBox.Size = new Size(90, 20);
            BalanceBox.TextChanged += BalanceBox_TextChanged;
            ProfitBox.Location = new Point(460, 24);
            ProfitBox.Name = "ProfitBox";
            ProfitBox.ReadOnly = true;
            ProfitBox.Size = new Size(90, 20);
            ProfitBox.TextChanged += ProfitBox_TextChanged;
            ConnectButton.Location = new Point(560, 22);
            ConnectButton.Name = "ConnectButton";
            ConnectButton.Size = new Size(90, 24);
            ConnectButton.Text = "START";
            ConnectButton.Click += ConnectButton_Click;
            clientLabel.AutoSize = true;
            clientLabel.Location = new Point(8, 55);
            clientLabel.Text = "Client";
            ClientTokenBox.Location = new Point(90, 52);
            ClientTokenBox.Name = "ClientTokenBox";
            ClientTokenBox.Size = new Size(260, 20);
            ClientTokenBox.TextChanged += ClientTokenBox_TextChanged;
            ClientBalanceBox.Location = new Point(360, 52);
            ClientBalanceBox.Name = "ClientBalanceBox";
            ClientBalanceBox.ReadOnly = true;
            ClientBalanceBox.Size = new Size(90, 20);
            ClientBalanceBox.TextChanged += ClientBalanceBox_TextChanged;
            ClientProfitBox.Location = new Point(460, 52);
            ClientProfitBox.Name = "ClientProfitBox";
            ClientProfitBox.ReadOnly = true;
            ClientProfitBox.Size = new Size(90, 20);
            ClientProfitBox.TextChanged += ClientProfitBox_TextChanged;
            ClientConnectButton.Location = new Point(560, 50);
            ClientConnectButton.Name = "ClientConnectButton";
            ClientConnectButton.Size = new Size(90, 24);
            ClientConnectButton.Text = "START";
            ClientConnectButton.Click += ClientConnectButton_Click;
            OptionsButton.Location = new Point(680, 22);
            OptionsButton.Name = "OptionsButton";
            OptionsButton.Size = new Size(120, 24);
            OptionsButton.Text = "Time windows";
            OptionsButton.Click += OptionsButton_Click;
            DateRangeButton.Location = new Point(680, 50);
            DateRangeButton.Name = "DateRangeButton";
            DateRangeButton.Size = new Size(120, 24);
            DateRangeButton.Text = "Statistics";
            DateRangeButton.Click += DateRangeButton_Click;
            foreach (string header in new string[] { "#", "Contract", "Symbol", "Type", "Purchase", "Expiry", "Stake", "Result", "Spot diff", "Entry spot", "Exit spot" })
            {
                ContractsGrid.Columns.Add(header, header);
                PairsGrid.Columns.Add(header, header);
            }
            ContractsGrid.AllowUserToAddRows = false;
            ContractsGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            ContractsGrid.Location = new Point(3, 3);
            ContractsGrid.Name = "ContractsGrid";
            ContractsGrid.ReadOnly = true;
            ContractsGrid.RowHeadersVisible = false;
            ContractsGrid.Size = new Size(780, 150);
            ContractsGrid.SortCompare += CompareByValue;
            ContractsGrid.CellMouseDown += SelectResultCell;
            ClearHistoryItem.Text = "Clear history";
            ClearHistoryItem.Click += ClearHistoryRows;
            PairsMenu.Items.Add(ClearHistoryItem);
            PairsGrid.AllowUserToAddRows = false;
            PairsGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            PairsGrid.ContextMenuStrip = PairsMenu;
            PairsGrid.Location = new Point(3, 159);
            PairsGrid.Name = "PairsGrid";
            PairsGrid.ReadOnly = true;
            PairsGrid.RowHeadersVisible = false;
            PairsGrid.Size = new Size(780, 150);
            PairsGrid.SortCompare += CompareByValue;
            PairsGrid.CellMouseDown += PairsGrid_CellMouseDown;
            HistoryTab.Controls.Add(ContractsGrid);
            HistoryTab.Controls.Add(PairsGrid);
            HistoryTab.Name = "HistoryTab";
            HistoryTab.Text = "Trades";
            CopyTradesCheck.AutoSize = true;
            CopyTradesCheck.Location = new Point(12, 12);
            CopyTradesCheck.Name = "CopyTradesCheck";
            CopyTradesCheck.Text = "Copy trades";
            ModeSelector.DrawMode = DrawMode.OwnerDrawFixed;
            ModeSelector.DropDownStyle = ComboBoxStyle.DropDownList;
            ModeSelector.Items.AddRange(new object[] { "Limits off", "Limits on" });
            ModeSelector.Location = new Point(12, 44);
            ModeSelector.Name = "ModeSelector";
            ModeSelector.Size = new Size(150, 21);
            ModeSelector.DrawItem += ModeSelector_DrawItem;
            ModeSelector.SelectedIndexChanged += ModeSelector_SelectedIndexChanged;
            TitleLabel.AutoSize = true;
            TitleLabel.Location = new Point(175, 40);
            TitleLabel.Name = "TitleLabel";
            TitleLabel.Text = "Daily limits of the client account";
            StatusLabel.AutoSize = true;
            StatusLabel.Location = new Point(175, 58);
            StatusLabel.Name = "StatusLabel";
            StatusLabel.Text = "in percent of its start-of-day balance";
            LimitLabel.AutoSize = true;
            LimitLabel.Location = new Point(12, 86);
            LimitLabel.Name = "LimitLabel";
            LimitLabel.Text = "Max loss %";
            LimitUpDown.Location = new Point(110, 84);
            LimitUpDown.Name = "LimitUpDown";
            LimitUpDown.Size = new Size(60, 20);
            TakeProfitLabel.AutoSize = true;
            TakeProfitLabel.Location = new Point(12, 114);
            TakeProfitLabel.Name = "TakeProfitLabel";
            TakeProfitLabel.Text = "Take profit %";
            TakeProfitUpDown.Location = new Point(110, 112);
            TakeProfitUpDown.Name = "TakeProfitUpDown";
            TakeProfitUpDown.Size = new Size(60, 20);
            ModeCombo.DrawMode = DrawMode.OwnerDrawFixed;
            ModeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            ModeCombo.Items.AddRange(new object[] { "Fixed stake", "Percent of the signal's stake" });
            ModeCombo.Location = new Point(12, 152);
            ModeCombo.Name = "ModeCombo";
            ModeCombo.Size = new Size(200, 21);
            ModeCombo.DrawItem += ModeCombo_DrawItem;
            ModeCombo.SelectedIndexChanged += ModeCombo_SelectedIndexChanged;
            ManualStakeBox.Location = new Point(225, 152);
            ManualStakeBox.Name = "ManualStakeBox";
            ManualStakeBox.Size = new Size(80, 20);
            ManualStakeBox.KeyPress += ManualStakeBox_KeyPress;
            StakePercentLabel.AutoSize = true;
            StakePercentLabel.Location = new Point(12, 188);
            StakePercentLabel.Name = "StakePercentLabel";
            StakePercentLabel.Text = "Percent";
            StakePercentUpDown.Location = new Point(110, 186);
            StakePercentUpDown.Maximum = 1000m;
            StakePercentUpDown.Name = "StakePercentUpDown";
            StakePercentUpDown.Size = new Size(60, 20);
            SettingsTab.Controls.Add(CopyTradesCheck);
            SettingsTab.Controls.Add(ModeSelector);
            SettingsTab.Controls.Add(TitleLabel);
            SettingsTab.Controls.Add(StatusLabel);
            SettingsTab.Controls.Add(LimitLabel);
            SettingsTab.Controls.Add(LimitUpDown);
            SettingsTab.Controls.Add(TakeProfitLabel);
            SettingsTab.Controls.Add(TakeProfitUpDown);
            SettingsTab.Controls.Add(ModeCombo);
            SettingsTab.Controls.Add(ManualStakeBox);
            SettingsTab.Controls.Add(StakePercentLabel);
            SettingsTab.Controls.Add(StakePercentUpDown);
            SettingsTab.Name = "SettingsTab";
            SettingsTab.Text = "Copy settings";
            SettingsTab.Click += SettingsTab_Click;
            MainTabs.Controls.Add(HistoryTab);
            MainTabs.Controls.Add(SettingsTab);
            MainTabs.Location = new Point(8, 82);
            MainTabs.Name = "MainTabs";
            MainTabs.Size = new Size(794, 340);
            LogBox.Location = new Point(8, 428);
            LogBox.Multiline = true;
            LogBox.Name = "LogBox";
            LogBox.ReadOnly = true;
            LogBox.ScrollBars = ScrollBars.Vertical;
            LogBox.Size = new Size(794, 140);
            LogBox.TextChanged += LogBox_TextChanged;
            linkLabelTelegram.AutoSize = true;
            linkLabelTelegram.Location = new Point(8, 576);
            linkLabelTelegram.Name = "linkLabelTelegram";
            linkLabelTelegram.Text = "Telegram";
            linkLabelTelegram.LinkClicked += linkLabel_LinkClicked;
            linkLabelWhatsApp.AutoSize = true;
            linkLabelWhatsApp.Location = new Point(90, 576);
            linkLabelWhatsApp.Name = "linkLabelWhatsApp";
            linkLabelWhatsApp.Text = "WhatsApp";
            linkLabelWhatsApp.LinkClicked += linkLabel_LinkClicked;
            ClockTimer.Interval = 1000;
            ClockTimer.Tick += ClockTimer_Tick;
            PollTimer.Interval = 10000;
            PollTimer.Tick += DailyTimer_Tick;
            ClientSize = new Size(810, 596);
            Controls.Add(tokenLabel);
            Controls.Add(balanceLabel);
            Controls.Add(profitLabel);
            Controls.Add(signalLabel);
            Controls.Add(TokenBox);
            Controls.Add(BalanceBox);
            Controls.Add(ProfitBox);
            Controls.Add(ConnectButton);
            Controls.Add(clientLabel);
            Controls.Add(ClientTokenBox);
            Controls.Add(ClientBalanceBox);
            Controls.Add(ClientProfitBox);
            Controls.Add(ClientConnectButton);
            Controls.Add(OptionsButton);
            Controls.Add(DateRangeButton);
            Controls.Add(MainTabs);
            Controls.Add(LogBox);
            Controls.Add(linkLabelTelegram);
            Controls.Add(linkLabelWhatsApp);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "TradingForm";
            Load += TradingForm_Load;
            FormClosing += TradingForm_FormClosing;
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Newtonsoft binds JSON keys to these lowercase property names directly. PascalCase
        /// properties elsewhere use JsonProperty to name their keys.
        /// </summary>
        public class AuthorizeInfo
        {
            public string currency { get; set; }

            public string email { get; set; }

            public List<string> scopes { get; set; }

            public string balance { get; set; }

            public string landing_company_name { get; set; }

            public string fullname { get; set; }

            public string loginid { get; set; }

            /// <summary>
            /// Declared int, unlike the string fields beside it, so the JSON value is read as a
            /// whole number.
            /// </summary>
            public int is_virtual { get; set; }
        }

        public class AuthorizeRequest
        {
            public string authorize { get; set; }
        }

        /// <summary>
        /// Like the other Message classes, this pairs a typed echo_req, a msg_type string and one
        /// payload property named after the reply.
        /// </summary>
        public class AuthorizeMessage
        {
            public AuthorizeInfo authorize { get; set; }

            public AuthorizeRequest echo_req { get; set; }

            public string msg_type { get; set; }
        }

        public class ProposalParameters
        {
            public string symbol { get; set; }

            public string duration { get; set; }

            public string currency { get; set; }

            public string amount { get; set; }

            public int proposal { get; set; }

            public string basis { get; set; }

            public string date_expiry { get; set; }

            public string duration_unit { get; set; }

            public string contract_type { get; set; }
        }

        public class ProposalDetails
        {
            public string longcode { get; set; }

            /// <summary>
            /// JsonProperty maps the lowercase key "spot" onto the PascalCase property. Id below
            /// does the same with "id".
            /// </summary>
            [JsonProperty("spot")]
            public string Spot { get; set; }

            public string display_value { get; set; }

            public string ask_price { get; set; }

            public string spot_time { get; set; }

            public int date_start { get; set; }

            [JsonProperty("id")]
            public string Id { get; set; }

            /// <summary>
            /// payout is a double, while ask_price and display_value are kept as strings.
            /// </summary>
            public double payout { get; set; }
        }

        public class ProposalMessage
        {
            public ProposalParameters echo_req { get; set; }

            public ProposalDetails proposal { get; set; }

            public string msg_type { get; set; }
        }

        /// <summary>
        /// Both fields are ints, sent as numeric flags when serialized.
        /// </summary>
        public class BalanceSubscribeRequest
        {
            public int balance { get; set; }

            public int subscribe { get; set; }
        }

        public class AccountBalance
        {
            public string balance { get; set; }

            public string currency { get; set; }

            [JsonProperty("id")]
            public string Id { get; set; }

            public string loginid { get; set; }
        }

        public class BalanceMessage
        {
            public BalanceSubscribeRequest echo_req { get; set; }

            public AccountBalance balance { get; set; }

            public string msg_type { get; set; }
        }

        public class TransactionSubscribeRequest
        {
            public int subscribe { get; set; }

            public int transaction { get; set; }
        }

        public class TransactionDetails
        {
            public string symbol { get; set; }

            public string contract_id { get; set; }

            public string longcode { get; set; }

            public int date_expiry { get; set; }

            public string display_name { get; set; }

            public int transaction_time { get; set; }

            public string currency { get; set; }

            public string amount { get; set; }

            public string balance { get; set; }

            public string transaction_id { get; set; }

            public string action { get; set; }

            [JsonProperty("id")]
            public string Id { get; set; }

            public int purchase_time { get; set; }
        }

        public class TransactionMessage
        {
            public TransactionSubscribeRequest echo_req { get; set; }

            public TransactionDetails transaction { get; set; }

            public string msg_type { get; set; }
        }

        public class BuyRequest
        {
            /// <summary>
            /// price is a double, while the amounts inside BuyParameters are strings.
            /// </summary>
            public double price { get; set; }

            [JsonProperty("buy")]
            public string Buy { get; set; }

            public BuyParameters parameters { get; set; }

            public BuyPassthrough passthrough { get; set; }

            public int req_id { get; set; }
        }

        /// <summary>
        /// Serialized as BuyRequest.passthrough, with its short keys fixed by JsonProperty.
        /// </summary>
        public class BuyPassthrough
        {
            [JsonProperty("cm")]
            public int Cm { get; set; }

            [JsonProperty("kf")]
            public double Kf { get; set; }

            [JsonProperty("km")]
            public int Km { get; set; }

            [JsonProperty("tp")]
            public string Tp { get; set; }

            public int reqid { get; set; }
        }

        /// <summary>
        /// Same keys and types as BuyPassthrough. It is the type of BuyMessage.passthrough, so
        /// values placed in a request's passthrough are read back under the same names.
        /// </summary>
        public class BuyReplyPassthrough
        {
            [JsonProperty("cm")]
            public int Cm { get; set; }

            [JsonProperty("kf")]
            public double Kf { get; set; }

            [JsonProperty("km")]
            public int Km { get; set; }

            [JsonProperty("tp")]
            public string Tp { get; set; }

            public int reqid { get; set; }
        }

        public class BuyParameters
        {
            public string amount { get; set; }

            public string app_markup_percentage { get; set; }

            public string basis { get; set; }

            public string contract_type { get; set; }

            public string currency { get; set; }

            public string duration { get; set; }

            public int date_expiry { get; set; }

            public string duration_unit { get; set; }

            public string symbol { get; set; }
        }

        public class BuyContract
        {
            public string balance_after { get; set; }

            public string shortcode { get; set; }

            public string contract_id { get; set; }

            public int start_time { get; set; }

            public string longcode { get; set; }

            public string transaction_id { get; set; }

            public int purchase_time { get; set; }

            /// <summary>
            /// buy_price and payout are doubles, while balance_after stays a string.
            /// </summary>
            public double buy_price { get; set; }

            public double payout { get; set; }
        }

        public class BuyMessage
        {
            public BuyRequest echo_req { get; set; }

            public string msg_type { get; set; }

            [JsonProperty("buy")]
            public BuyContract buy { get; set; }

            public int req_id { get; set; }

            public BuyReplyPassthrough passthrough { get; set; }
        }

        public class TimeRequest
        {
            [JsonProperty("time")]
            public int Time { get; set; }
        }

        public class TimeMessage
        {
            public TimeRequest echo_req { get; set; }

            /// <summary>
            /// JsonProperty repeats the name the property already has, so the key stays "time".
            /// </summary>
            [JsonProperty("time")]
            public int time { get; set; }

            public string msg_type { get; set; }
        }

        public class StatementRequest
        {
            public int date_from { get; set; }

            public int date_to { get; set; }

            public int description { get; set; }

            public int limit { get; set; }

            public int req_id { get; set; }

            public int statement { get; set; }
        }

        public class StatementTransaction
        {
            public string balance_after { get; set; }

            public string shortcode { get; set; }

            public string contract_id { get; set; }

            public string app_id { get; set; }

            public string longcode { get; set; }

            public int transaction_time { get; set; }

            public string action_type { get; set; }

            public string amount { get; set; }

            public string transaction_id { get; set; }

            public int purchase_time { get; set; }

            public string payout { get; set; }
        }

        public class StatementResult
        {
            public int count { get; set; }

            public List<StatementTransaction> transactions { get; set; }
        }

        public class StatementMessage
        {
            public StatementRequest echo_req { get; set; }

            public StatementResult statement { get; set; }

            public string msg_type { get; set; }

            public int req_id { get; set; }
        }

        public class ContractStreamRequest
        {
            /// <summary>
            /// contract_id is a long here but a string in the other classes; a long holds
            /// identifiers beyond int's range.
            /// </summary>
            public long contract_id { get; set; }
            public int proposal_open_contract { get; set; }
            public int subscribe { get; set; }
        }

        public class BuyAcknowledgement
        {
            [JsonProperty("buy")]
            public string Buy { get; set; }
        }

        public partial class OpenContract
        {
            /// <summary>
            /// These string and int properties bind by exact key name to the proposal_open_contract
            /// payload of ContractMessage.
            /// </summary>
            public string barrier { get; set; }
            public int barrier_count { get; set; }
            public string bid_price { get; set; }
            public string buy_price { get; set; }
            public string contract_id { get; set; }
            public string contract_type { get; set; }
            public string currency { get; set; }
            public string current_spot { get; set; }
            public int current_spot_time { get; set; }
            public int date_expiry { get; set; }
            public int date_settlement { get; set; }
            public int date_start { get; set; }
            public string display_name { get; set; }
            public string entry_spot { get; set; }
            public string entry_tick { get; set; }
            public string entry_tick_time { get; set; }
            public string exit_tick { get; set; }
        }

        public class ContractMessage
        {
            public ContractStreamRequest echo_req { get; set; }

            public OpenContract proposal_open_contract { get; set; }

            public string msg_type { get; set; }
        }

        public class ProfitTableRequest
        {
            public int req_id { get; set; }
        }

        public class ProfitTableTransaction
        {
            public string app_id { get; set; }

            /// <summary>
            /// buy_price and sell_price are doubles, so the profit on a trade is sell_price minus
            /// buy_price with no string parsing.
            /// </summary>
            public double buy_price { get; set; }

            public double sell_price { get; set; }

            /// <summary>
            /// purchase_time is a long here, while the purchase_time fields in other classes are
            /// ints.
            /// </summary>
            public long purchase_time { get; set; }
        }

        public class ProfitTableResult
        {
            public int count { get; set; }

            public List<ProfitTableTransaction> transactions { get; set; }
        }

        public class ProfitTableMessage
        {
            public ProfitTableRequest echo_req { get; set; }

            public ProfitTableResult profit_table { get; set; }

            public string msg_type { get; set; }
        }
    }
}
