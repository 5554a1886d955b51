/*
 * Checks how the main form handles broker messages fed to its handlers through Ui, and which
 * requests it then sends to the Broker over real sockets that Sockets sets on the form. The tests
 * cover the authorize answer, signal buys and the rules for copying them to the client account,
 * results and balances in the contract rows and boxes, the day's statement, and the log format.
 * Buy and Sell build transaction messages for a contract id, and Row reads the grid.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using App.Monitoring;
using WebSocket4Net;
using Xunit;

namespace App.Tests;

public class TradeTests
{
    const string Authorize = "{\"authorize\":{\"balance\":1000.5,\"currency\":\"CUR\",\"loginid\":\"CR1000\"},\"echo_req\":{\"authorize\":\"token\"},\"msg_type\":\"authorize\"}";

    /// <summary>
    /// A buy costing 5.00 unless another amount is given, bought at 1700000000 and expiring 300 s
    /// later. Sell closes the contract with the given payout and a balance of 1009.50.
    /// </summary>
    static string Buy(string id, string amount = "-5.00") => "{\"echo_req\":{\"transaction\":1,\"subscribe\":1},\"msg_type\":\"transaction\",\"transaction\":{\"action\":\"buy\",\"amount\":\"" + amount + "\",\"balance\":\"995.00\",\"contract_id\":\"" + id
        + "\",\"symbol\":\"R_50\",\"longcode\":\"Win payout if Volatility 50 Index is strictly higher than entry spot plus 0.5 at 5 minutes after contract start time; the spot must exceed the barrier.\",\"transaction_time\":1700000000,\"date_expiry\":1700000300,\"purchase_time\":1700000000}}";

    static string Sell(string id, string amount) => "{\"echo_req\":{\"transaction\":1,\"subscribe\":1},\"msg_type\":\"transaction\",\"transaction\":{\"action\":\"sell\",\"amount\":\"" + amount + "\",\"balance\":\"1009.50\",\"contract_id\":\"" + id
        + "\",\"symbol\":\"R_50\",\"longcode\":\"Win payout if the spot must exceed the barrier.\",\"transaction_time\":1700000300,\"date_expiry\":1700000300}}";

    // Opens the signal's and the client's sockets to the stand-in, which the connection check then asks too.
    static (string Signal, string Client) Sockets()
    {
        // No start button is clicked. Both sockets are put on the form directly, with the client
        // marked authorized and neither account crypto.
        System.Environment.SetEnvironmentVariable("BROKER_URL", Broker.Url);
        var signal = Broker.Open();
        var client = Broker.Open();
        Ui.Run(() =>
        {
            Ui.Form.NewSocket = signal.Socket;
            Ui.Form.ActiveSocket = client.Socket;
            Ui.Form.IsClientAuthorized = true;
            Ui.Form.IsCryptoCurrency = false;
        });
        return (signal.Connection, client.Connection);
    }

    /// <summary>
    /// The newest row for the id is read, because rows from earlier tests on the same form may
    /// share it. An empty cell gives null.
    /// </summary>
    static string Row(int column, string id) => Ui.Run(() => Ui.Form.ContractsGrid.Rows.Cast<DataGridViewRow>().Last(row => (string)row.Cells[1].Value == id).Cells[column].Value?.ToString());

    [Fact]
    public void TheAuthorizeAnswerShowsTheBalanceLocksTheTokenSubscribesAndGetsTheDaysStatement()
    {
        var (signal, _) = Sockets();
        WebSocket socket = Ui.Form.NewSocket;
        Ui.Run(() =>
        {
            // Cleared so that only the statement this test brings about can set them.
            Ui.Form.StartOfDayBalance = "";
            Ui.Form.HasStatementBalance = false;
        });
        // The stand-in's own answers reach the signal's handler, as the socket the program opens hands them on.
        EventHandler<MessageReceivedEventArgs> handler = (sender, e) => Ui.Call(Ui.Form, "OnMessageReceived", sender, e);
        socket.MessageReceived += handler;
        socket.Send("{\"authorize\":\"" + Broker.SignalToken + "\"}");
        // The poll timer may ask for the statement too.
        Ui.WaitFor(() => Broker.Requests(signal).SkipWhile(request => request != "time").Contains("statement") && Ui.Form.HasStatementBalance);
        socket.MessageReceived -= handler;
        // The authorize answer makes the program ask for transactions, the balance and the time,
        // in that order. The Broker's 1000 CHF and an empty statement give a start-of-day balance
        // of 1000 and a profit of 0.
        Assert.Equal(new[] { "ping", "authorize", "transaction", "balance", "time" }, Broker.Requests(signal).Where(request => request != "statement"));
        Assert.Equal("1000.000", Ui.Run(() => Ui.Get<TextBox>("BalanceBox").Text));
        Assert.Equal("CHF", Ui.Form.CurrencyCode);
        Assert.Equal("STOP", Ui.Run(() => Ui.Get<Button>("ConnectButton").Text));
        Assert.Equal(Color.Green, Ui.Run(() => Ui.Get<Button>("ConnectButton").BackColor));
        Assert.False(Ui.Run(() => Ui.Form.TokenBox.Enabled));
        Assert.Equal("1000.000", Ui.Form.StartOfDayBalance);
        Assert.Equal("0.000", Ui.Run(() => Ui.Get<TextBox>("ProfitBox").Text));
        // With BTC, the balance of 1000.5 is shown in the F format, with the culture's default
        // decimals, not the three decimals the CHF answer got.
        Ui.Feed("OnMessageReceived", Authorize.Replace("CUR", "BTC"));
        Assert.Equal(1000.5.ToString("F"), Ui.Run(() => Ui.Get<TextBox>("BalanceBox").Text));
    }

    [Fact]
    public void ASignalBuyIsShownAskedForAndCopiedByTheRules()
    {
        var (signal, client) = Sockets();
        Ui.Run(() =>
        {
            Ui.Form.ClientTokenBox.Text = Broker.ClientToken;
            Ui.Get<CheckBox>("CopyTradesCheck").Checked = true;
            Ui.Get<ComboBox>("ModeSelector").SelectedIndex = 0;
            Ui.Get<ComboBox>("ModeCombo").SelectedIndex = 0;
            Ui.Form.ManualStakeBox.Text = "2";
            Ui.Form.IsClientCryptoCurrency = false;
            Ui.Form.TimeWindow1Enabled = false;
            Ui.Form.LogBox.Clear();
        });
        // Neither the test's authorize nor the day's statement, which the poll timer may ask for too, is an order.
        int orders = 0;
        // Copied(true) expects one more order and waits for it. Either way, the count must be
        // exact after 700 ms, so an unexpected order fails too.
        int Orders() => Broker.Requests(client).Count(request => request != "ping" && request != "authorize" && request != "statement");
        void Copied(bool copied)
        {
            if (copied)
            {
                orders++;
                Ui.WaitFor(() => Orders() >= orders);
            }
            Thread.Sleep(700);
            Assert.Equal(orders, Orders());
        }

        Ui.Feed("OnMessageReceived", Buy("501"));
        // Columns 4 and 5 show the purchase and expiry seconds as UTC clock time, 300 s apart, and
        // column 6 shows the cost unsigned, 5.000. The signal's second request asks for the
        // contract's updates.
        Assert.Equal(new[] { "R_50", "TP_SELL", new System.DateTime(2023, 11, 14, 22, 13, 20).ToLongTimeString(), new System.DateTime(2023, 11, 14, 22, 18, 20).ToLongTimeString(), "5.000" }, new[] { 2, 3, 4, 5, 6 }.Select(column => Row(column, "501")));
        Assert.Equal("proposal_open_contract", Broker.WaitForRequests(signal, 2)[1]);
        Copied(true);

        // In the second stake mode, a percentage of 0 copies nothing and a percentage of 50
        // copies.
        Ui.Run(() => Ui.Get<ComboBox>("ModeCombo").SelectedIndex = 1);
        Ui.Run(() => Ui.Get<NumericUpDown>("StakePercentUpDown").Value = 0);
        Ui.Feed("OnMessageReceived", Buy("502"));
        Copied(false);
        Ui.Run(() => Ui.Get<NumericUpDown>("StakePercentUpDown").Value = 50);
        Ui.Feed("OnMessageReceived", Buy("503"));
        Copied(true);

        Ui.Run(() =>
        {
            // The minute of the UTC day, so 13:07 gives 787. The window from five minutes before
            // to five minutes after covers now, and while it is on, the buy is not copied.
            int minute = (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds % 86400 / 60;
            Ui.Form.TimeWindow1Start = minute - 5;
            Ui.Form.TimeWindow1End = minute + 5;
            Ui.Form.TimeWindow1Enabled = true;
        });
        Ui.Feed("OnMessageReceived", Buy("504"));
        Copied(false);
        Assert.Contains("you have open trade not selled", Ui.Log);
        Ui.Run(() => Ui.Form.TimeWindow1Enabled = false);

        Ui.Run(() =>
        {
            Ui.Get<ComboBox>("ModeSelector").SelectedIndex = 1;
            Ui.Form.BaseValue = "";
            Ui.Get<TextBox>("ClientBalanceBox").Text = "100";
        });
        // The client's statement for the day, asked for on its socket and answered by the stand-in, gives the start-of-day balance.
        var statement = new TaskCompletionSource<string>();
        Ui.Form.ActiveSocket.MessageReceived += (sender, e) =>
        {
            if (e.Message.Contains("\"msg_type\":\"statement\"") && !e.Message.Contains("\"error\""))
            {
                statement.TrySetResult(e.Message);
            }
        };
        // The Broker answers a statement request only after authorize, so the client token goes
        // first. Only an answer without an error ends the wait.
        Ui.Form.ActiveSocket.Send("{\"authorize\":\"" + Broker.ClientToken + "\"}");
        Ui.Run(() => Ui.Call(Ui.Form, "SendDailyRange2"));
        Assert.True(statement.Task.Wait(10000), "no statement came");
        Ui.Feed("OnSocketMessageReceived", statement.Task.Result);
        // With an empty statement, the base becomes the client balance of 100.
        Assert.Equal(100.0.ToString(StringDecoder.Decode("4ĭȲ̱")), Ui.Form.BaseValue);
        Ui.Run(() => Ui.Get<TextBox>("ClientBalanceBox").Text = "80");
        // From a base of 100, a balance of 80 is 20 down and 120 is 20 up, both past the limits of
        // 10 that the log lines name, so neither buy is copied. A balance of 105 is only 5 up, so
        // that buy copies.
        Ui.Feed("OnMessageReceived", Buy("505"));
        Ui.Run(() => Ui.Get<TextBox>("ClientBalanceBox").Text = "120");
        Ui.Feed("OnMessageReceived", Buy("506"));
        Copied(false);
        Assert.Contains("max loss 10 basildi", Ui.Log);
        Assert.Contains("tip 10 basildi", Ui.Log);
        Ui.Run(() => Ui.Get<TextBox>("ClientBalanceBox").Text = "105");
        Ui.Feed("OnMessageReceived", Buy("507"));
        Copied(true);
        Ui.Run(() => Ui.Get<ComboBox>("ModeSelector").SelectedIndex = 0);

        Ui.Run(() =>
        {
            Ui.Form.IsClientCryptoCurrency = true;
            Ui.Form.ClientCurrencyCode = StringDecoder.Decode("VőɅ");
        });
        // A crypto client account still copies a buy, here one of 3.00.
        Ui.Feed("OnMessageReceived", Buy("508", "-3.00"));
        Copied(true);
        Ui.Run(() => Ui.Form.IsClientCryptoCurrency = false);

        Ui.Run(() => Ui.Form.ClientTokenBox.Text = "");
        Ui.Feed("OnMessageReceived", Buy("509"));
        Copied(false);
    }

    [Fact]
    public void ResultsAndBalancesReachTheRowsAndTheBalanceBox()
    {
        Sockets();
        // With copying off, the buys only fill rows. A payout of 9.50 marks the result green, a
        // payout of 0 marks it red, and the balance box takes the sell's balance.
        Ui.Run(() => Ui.Get<CheckBox>("CopyTradesCheck").Checked = false);
        Ui.Feed("OnMessageReceived", Buy("601"));
        Ui.Feed("OnMessageReceived", Buy("602"));
        Ui.Feed("OnMessageReceived", Sell("601", "9.50"));
        Ui.Feed("OnMessageReceived", Sell("602", "0"));
        Assert.Equal("9.500", Row(7, "601"));
        Assert.Equal("0.000", Row(7, "602"));
        Assert.Equal(Color.Green, Ui.Run(() => Ui.Form.ContractsGrid.Rows.Cast<DataGridViewRow>().Last(row => (string)row.Cells[1].Value == "601").Cells[7].Style.BackColor));
        Assert.Equal(Color.Red, Ui.Run(() => Ui.Form.ContractsGrid.Rows.Cast<DataGridViewRow>().Last(row => (string)row.Cells[1].Value == "602").Cells[7].Style.BackColor));
        Assert.Equal("1009.500", Ui.Run(() => Ui.Get<TextBox>("BalanceBox").Text));

        string contract = "{\"echo_req\":{\"proposal_open_contract\":1,\"contract_id\":601},\"msg_type\":\"proposal_open_contract\",\"proposal_open_contract\":{\"contract_id\":\"601\",\"bid_price\":\"7.25\",\"contract_type\":\"GAIN\",\"entry_spot\":\"123.45\",\"current_spot\":\"123.5\",\"exit_tick\":\"123.61\",\"longcode\":\"the spot must exceed the barrier\"}";
        // An open-contract update fills the bid and the entry and current spots, with the current
        // spot shown as 123.50. With is_sold set, column 8 changes and column 10 shows the exit
        // tick.
        Ui.Feed("OnMessageReceived", contract + "}");
        Assert.Equal(new[] { "7.25", "5", "123.45", "123.50" }, new[] { 7, 8, 9, 10 }.Select(column => Row(column, "601")));
        Ui.Feed("OnMessageReceived", contract + ",\"is_sold\":1}");
        Assert.Equal(new[] { "16", "123.61" }, new[] { 8, 10 }.Select(column => Row(column, "601")));

        // Balance answers set the box from balance, and buy answers set it from balance_after,
        // both with three decimals.
        Ui.Feed("OnMessageReceived", "{\"balance\":{\"balance\":\"1200.25\",\"currency\":\"CHF\"},\"echo_req\":{\"balance\":1},\"msg_type\":\"balance\"}");
        Assert.Equal("1200.250", Ui.Run(() => Ui.Get<TextBox>("BalanceBox").Text));
        Ui.Feed("OnMessageReceived", "{\"buy\":{\"balance_after\":\"1190.25\",\"contract_id\":\"603\"},\"echo_req\":{\"buy\":1},\"msg_type\":\"buy\"}");
        Assert.Equal("1190.250", Ui.Run(() => Ui.Get<TextBox>("BalanceBox").Text));
    }

    [Fact]
    public void TheStatementSetsTheStartOfDayBalanceAndTheProfitFollowsTheBalance()
    {
        Sockets();
        Ui.Run(() => Ui.Get<TextBox>("BalanceBox").Text = "1000.000");
        // These two transactions must give a start-of-day balance of 980, logged after a money-bag
        // sign. The profit is the balance box minus that figure: 1000 - 980 = 20, then 1010 - 980
        // = 30.
        Ui.Feed("OnMessageReceived", "{\"echo_req\":{\"statement\":1,\"req_id\":0,\"passthrough\":{\"account_statement\":1}},\"msg_type\":\"statement\",\"req_id\":0,\"statement\":{\"count\":2,\"transactions\":["
            + "{\"action_type\":\"sell\",\"amount\":\"19.5\",\"balance_after\":\"1000\"},{\"action_type\":\"buy\",\"amount\":\"-10\",\"balance_after\":\"990\"}]}}");
        Assert.Equal("980.000", Ui.Form.StartOfDayBalance);
        Assert.True(Ui.Form.HasStatementBalance);
        Assert.Contains("💰980.000", Ui.Log);
        Assert.Equal("20.000", Ui.Run(() => Ui.Get<TextBox>("ProfitBox").Text));
        Ui.Feed("OnMessageReceived", "{\"balance\":{\"balance\":\"1010\",\"currency\":\"CHF\"},\"echo_req\":{\"balance\":1},\"msg_type\":\"balance\"}");
        Assert.Equal(30.0.ToString(StringDecoder.Decode("4ĭȲ̱")), Ui.Run(() => Ui.Get<TextBox>("ProfitBox").Text));
    }

    [Fact]
    public void EachLogLineCarriesItsTimeAndTheLogScrollsToItsEnd()
    {
        Program.LogMessage("first line");
        Program.LogMessage("second line");
        // The log ends with a line break, so the last line written is the next-to-last piece of
        // the split. A selection start equal to the text length puts the caret, and so the view,
        // at the end.
        string[] lines = Ui.Log.Split('\n');
        Assert.Matches(@"\d:\d\d:\d\d.*second line\r?$", lines[lines.Length - 2]);
        Assert.Equal(Ui.Run(() => Ui.Form.LogBox.Text.Length), Ui.Run(() => Ui.Form.LogBox.SelectionStart));
    }
}
