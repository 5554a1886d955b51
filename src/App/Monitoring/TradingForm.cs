/*
 * Handles every text message from the WebSocket by testing it for substrings and running each
 * matching block in turn, so one message can pass through several independent blocks. Matching
 * blocks turn the JSON into typed message classes, update state kept on the form (CurrencyCode,
 * IsCryptoCurrency, IsSignalAuthorized, IsRestarting, StartOfDayBalance, HasStatementBalance) and
 * push control updates through Invoke. A successful authorize response sets the currency format,
 * subscribes to transactions and balance, asks for the time and calls SendDailyRange. A buy
 * transaction adds a row through Program.AddSecondGridRow, may copy the trade through PlaceOrder,
 * and then requests open-contract updates; those updates and the later sell transaction fill the
 * result columns of ContractsGrid. A failed authorize during a restart closes the socket and calls
 * ScheduleReconnect, which waits 30 seconds before reconnecting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WebSocket4Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Drawing;
namespace App.Monitoring
{
    public partial class TradingForm : Form
    {
        /// <summary>
        /// The blocks are separate if statements, not else-if, so their order matters only for side
        /// effects. Controls are reached through Invoke because the handler can run off the UI
        /// thread. The outer catch logs anything thrown outside the inner try blocks.
        /// </summary>
        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            try
            {
                // "error" is a plain substring test, so the word anywhere in the message enters
                // this block; AuthorizationRequired errors are left out of this logging.
                if (e.Message.Contains("error") && !e.Message.Contains("\"code\":\"AuthorizationRequired\""))
                {
                    try
                    {
                        var srt = e.Message;
                        string JastFromErr = "msg_type";
                        // If "msg_type" is absent, IndexOf returns -1 and the cut below starts at
                        // index 6 instead.
                        int Jastind = srt.IndexOf(JastFromErr);
                        // "msg_type" is eight characters long, so adding 7 keeps its final 'e' as
                        // the first character of srt.
                        srt = srt.Substring(Jastind + 7);
                        string MessageFromErr = "|";
                        int Messageind = srt.IndexOf(MessageFromErr);
                        // Text is cut at the first "|" after that point; with no "|", IndexOf
                        // gives -1, Substring throws and the empty catch drops the message without
                        // logging.
                        srt = srt.Substring(0, Messageind);
                        int messindend = srt.Length - 1;
                        srt = srt.Remove(messindend);
                        // After dropping the last character, the first three go too; for srt
                        // reading e":ABCD| the steps give e":ABCD, then e":ABC, then ABC.
                        srt = srt.Remove(0, 3);
                        Invoke(new Action(() =>
                        {
                            Program.LogMessage("" + srt);
                        }));
                    }
                    catch
                    {
                    }
                }
                // Time replies carry seconds since the Unix epoch in the time field.
                if (e.Message.Contains("\"msg_type\":\"time\"") && !e.Message.Contains("\"error\":"))
                {
                    try
                    {
                        TimeMessage mytimetype2 = JsonConvert.DeserializeObject<TimeMessage>(e.Message);
                        int epoch = mytimetype2.time;
                        // The epoch start has unspecified kind and is not converted, so the logged
                        // clock time is the UTC time formatted by the current culture.
                        DateTime datetime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                        datetime = datetime.AddSeconds(epoch);
                        Invoke(new Action(() =>
                        {
                            Program.LogMessage("" + datetime.ToLongTimeString());
                        }));
                    }
                    catch
                    {
                    }
                }
                // Any "error" text in an authorize reply sends it to the failure block below
                // instead.
                if (e.Message.Contains("\"msg_type\":\"authorize\"") && !e.Message.Contains("error"))
                {
                    try
                    {
                        AuthorizeMessage objmessauth = JsonConvert.DeserializeObject<AuthorizeMessage>(e.Message);
                        // An empty currency falls back to "USD" for CurrencyCode, but the crypto
                        // test below still uses the raw value.
                        if (objmessauth.authorize.currency != "")
                        {
                            CurrencyCode = objmessauth.authorize.currency;
                        }
                        else
                        {
                            CurrencyCode = "USD";
                        }
                        // This is a substring test on one dot-joined string, so any code found
                        // inside it matches; "USD" is in the list, and an empty currency also
                        // matches because every string contains "".
                        if ("ETH.BTC.USB.LTC.USD.PAX.cUSD.WLR.GTC.AUD.EUR.JPY.GBP.USDT.BCH.BNB.EOS.XRP.XLM.ADA.AVA.AVE.BAT.DAI.DASH.DOT.DSH.MKR.NEO.QTUM.SNT.TRX.UST.VET.XAUT.XMR.XTZ.ZRX".Contains(objmessauth.authorize.currency))
                        {
                            IsCryptoCurrency = true;
                        }
                        else
                        {
                            IsCryptoCurrency = false;
                        }
                        // Crypto balances use the default fixed-point format "F"; others use three
                        // decimals with "F3". The same split recurs in every amount shown below.
                        if (IsCryptoCurrency)
                        {
                            Invoke(new Action(() =>
                            {
                                BalanceBox.Text = ParseDouble(objmessauth.authorize.balance.ToString()).ToString("F");
                            }));
                        }
                        else
                        {
                            Invoke(new Action(() =>
                            {
                                BalanceBox.Text = ParseDouble(objmessauth.authorize.balance.ToString()).ToString("F3");
                            }));
                        }
                        // The ping text is only written to the log here; it is not sent on the
                        // socket.
                        Invoke(new Action(() =>
                        {
                            Program.LogMessage("{\"ping\":1}");
                        }));
                        Invoke(new Action(() =>
                        {
                            Program.LogMessage("✅" + objmessauth.authorize.currency);
                        }));
                        // Set before the control and socket calls, so it stays true even if a
                        // later step throws into the catch.
                        IsSignalAuthorized = true;
                        Invoke(new Action(() =>
                        {
                            // ScheduleReconnect reconnects only while this button reads "START",
                            // so "STOP" here blocks any pending reconnect.
                            ConnectButton.Text = "STOP";
                            ConnectButton.BackColor = Color.Green;
                            TokenBox.Enabled = false;
                        }));
                        // Each Send runs on the UI thread through a synchronous Invoke, so the
                        // transaction, balance and time requests go out in that order.
                        Invoke(new Action(() =>
                        {
                            NewSocket.Send("{\"transaction\":1,\"subscribe\":1}");
                        }));
                        Invoke(new Action(() =>
                        {
                            NewSocket.Send("{\"balance\":1,\"subscribe\":1}");
                        }));
                        Invoke(new Action(() =>
                        {
                            NewSocket.Send("{\"time\":1}");
                        }));
                        // Called directly on the handler's thread, after the three requests.
                        SendDailyRange();
                    }
                    catch (Exception ex)
                    {
                        Invoke(new Action(() =>
                        {
                            Program.LogMessage(ex.ToString());
                        }));
                    }
                }
                // Failed authorization is acted on only while IsRestarting is true; clearing it
                // first means a repeat failure reply is only ignored, not retried.
                if (e.Message.Contains("\"msg_type\":\"authorize\"") && e.Message.Contains("error"))
                {
                    try
                    {
                        if (IsRestarting)
                        {
                            Invoke(new Action(() =>
                            {
                                Program.LogMessage("wrong Api Token");
                            }));
                            IsRestarting = false;
                            NewSocket.Close();
                            // ScheduleReconnect returns at its first await, so this handler does
                            // not block for the 30-second delay.
                            ScheduleReconnect();
                        }
                    }
                    catch (Exception ex)
                    {
                        Invoke(new Action(() =>
                        {
                            Program.LogMessage(ex.ToString());
                        }));
                    }
                }
                // Balance subscription updates: the value is formatted once for BalanceBox and
                // again, with the same format, for the log line.
                if (e.Message.Contains("\"msg_type\":\"balance\"") && !e.Message.Contains("\"error\":"))
                {
                    try
                    {
                        BalanceMessage objmyerr = JsonConvert.DeserializeObject<BalanceMessage>(e.Message);
                        if (!IsCryptoCurrency)
                        {
                            Invoke(new Action(() =>
                            {
                                BalanceBox.Text = ParseDouble(objmyerr.balance.balance).ToString("F3");
                            }));
                        }
                        else
                        {
                            Invoke(new Action(() =>
                            {
                                BalanceBox.Text = ParseDouble(objmyerr.balance.balance).ToString("F");
                            }));
                        }
                        string balanceValue = "";
                        if (IsCryptoCurrency)
                        {
                            balanceValue = ParseDouble(objmyerr.balance.balance).ToString("F");
                        }
                        else
                        {
                            balanceValue = ParseDouble(objmyerr.balance.balance).ToString("F3");
                        }
                        Invoke(new Action(() =>
                        {
                            Program.LogMessage("💰" + balanceValue);
                        }));
                    }
                    catch (Exception ex)
                    {
                        Invoke(new Action(() =>
                        {
                            Program.LogMessage(ex.ToString());
                        }));
                    }
                }
                // Sell transactions. The substring tests on longcode give "exceed" → TP_SELL,
                // "fall below" → SL_SELL, anything else → SELL.
                if (e.Message.Contains("\"action\":\"sell\"") && !e.Message.Contains("\"error\":"))
                {
                    try
                    {
                        string sellType;
                        TransactionMessage myobj = JsonConvert.DeserializeObject<TransactionMessage>(e.Message);
                        if (myobj.transaction.longcode.Contains("exceed"))
                        {
                            sellType = "TP_SELL";
                        }
                        else if (myobj.transaction.longcode.Contains("fall below"))
                        {
                            sellType = "SL_SELL";
                        }
                        else
                        {
                            sellType = "SELL";
                        }
                        Invoke(new Action(() =>
                        {
                            Program.LogMessage("🤑" + myobj.transaction.symbol + "│" + sellType + "│" + myobj.transaction.amount);
                        }));
                        // contract_id links this sale to the grid row created when the buy
                        // transaction arrived.
                        string id = myobj.transaction.contract_id;
                        string sonuc2 = "";
                        if (!IsCryptoCurrency)
                        {
                            sonuc2 = ParseDouble(myobj.transaction.balance).ToString("F3");
                        }
                        else
                        {
                            sonuc2 = ParseDouble(myobj.transaction.balance).ToString("F");
                        }
                        // The outer Invoke puts the delegate on the UI thread, where the inner
                        // Invoke runs it directly, so BalanceBox is set synchronously.
                        Invoke(new Action(delegate
                        {
                            base.Invoke(new Action(() =>
                            {
                                BalanceBox.Text = sonuc2;
                            }));
                        }));
                        string sonuc = "";
                        if (!IsCryptoCurrency)
                        {
                            sonuc = ParseDouble(myobj.transaction.amount).ToString("F3");
                        }
                        else
                        {
                            sonuc = ParseDouble(myobj.transaction.amount).ToString("F");
                        }
                        // Grid reads happen on the handler's thread and only writes go through
                        // ContractsGrid.Invoke. The lambdas capture i, but Invoke is synchronous,
                        // so each write uses the current index before the loop moves on.
                        if (ContractsGrid.RowCount > 0)
                        {
                            for (int i = 0; i < ContractsGrid.RowCount; i++)
                            {
                                // Column 1 holds the contract id. Contains means an id that is
                                // part of a longer id matches both rows, and a null cell value
                                // throws into the catch below.
                                if (ContractsGrid[1, i].Value.ToString().Contains(id))
                                {
                                    ContractsGrid.Invoke(new Action(() =>
                                    {
                                        ContractsGrid[7, i].Value = sonuc;
                                    }));
                                    // The result cell turns red when the sold amount parses to
                                    // zero, e.g. "0.000", and green for any other value.
                                    if (ParseDouble(sonuc) == 0)
                                    {
                                        ContractsGrid.Invoke(new Action(() =>
                                        {
                                            ContractsGrid[7, i].Style.BackColor = Color.Red;
                                        }));
                                    }
                                    else
                                    {
                                        ContractsGrid.Invoke(new Action(() =>
                                        {
                                            ContractsGrid[7, i].Style.BackColor = Color.Green;
                                        }));
                                    }
                                }
                            }
                        }
                        else
                        {
                            // With no rows, a sale cannot be matched and only a log line is
                            // written.
                            Invoke(new Action(() =>
                            {
                                Program.LogMessage("tick is not ordered, unable to show the result");
                            }));
                        }
                    }
                    catch (Exception ex)
                    {
                        Invoke(new Action(() =>
                        {
                            Program.LogMessage(ex.ToString());
                        }));
                    }
                }
                // Open-contract updates are handled only when their text contains "exceed"; others
                // pass through without a grid change.
                if (e.Message.Contains("proposal_open_contract") && e.Message.Contains("exceed"))
                {
                    try
                    {
                        ContractMessage myobj = JsonConvert.DeserializeObject<ContractMessage>(e.Message);
                        string contractid = myobj.proposal_open_contract.contract_id;
                        string buying2 = myobj.proposal_open_contract.bid_price;
                        string buyingpoint = myobj.proposal_open_contract.entry_spot;
                        string sellingpoint = myobj.proposal_open_contract.current_spot;
                        // Once the contract is sold, the exit tick replaces the current spot as
                        // the selling point.
                        if (e.Message.Contains("is_sold\":1"))
                        {
                            sellingpoint = myobj.proposal_open_contract.exit_tick;
                        }
                        try
                        {
                            // The shorter spot string gets trailing zeros until both lengths
                            // match, e.g. entry "5.1" against "5.123" becomes "5.100". A null spot
                            // makes Length throw, and the empty catch leaves both strings
                            // unpadded.
                            if (buyingpoint.Length > sellingpoint.Length)
                            {
                                sellingpoint += new string('0', buyingpoint.Length - sellingpoint.Length);
                            }
                            else
                            {
                                buyingpoint += new string('0', sellingpoint.Length - buyingpoint.Length);
                            }
                        }
                        catch { }
                        if (ContractsGrid.RowCount > 0)
                        {
                            for (int i = 0; i < ContractsGrid.RowCount; ++i)
                            {
                                // Same id lookup as in the sell block. Column 7 receives the bid
                                // price, 8 the spot difference, 9 the entry spot and 10 the
                                // selling spot.
                                if (ContractsGrid[1, i].Value.ToString().Contains(contractid))
                                {
                                    try
                                    {
                                        ContractsGrid.Invoke(new Action(() =>
                                        {
                                            ContractsGrid[7, i].Value = buying2;
                                        }));
                                        // Equal string lengths let the two integers be subtracted
                                        // at the same scale. GAIN gives selling minus buying, LOSS
                                        // gives buying minus selling. A parse failure or Int32
                                        // overflow ends the writes for this row in the empty catch
                                        // below.
                                        if (e.Message.Contains("GAIN"))
                                        {
                                            ContractsGrid.Invoke(new Action(() =>
                                            {
                                                ContractsGrid[8, i].Value = (Convert.ToInt32(sellingpoint.Replace(StringDecoder.Decode("/"), string.Empty)) - Convert.ToInt32(buyingpoint.Replace(StringDecoder.Decode("/"), string.Empty))).ToString();
                                            }));
                                        }
                                        if (e.Message.Contains("LOSS"))
                                        {
                                            ContractsGrid.Invoke(new Action(() =>
                                            {
                                                ContractsGrid[8, i].Value = (Convert.ToInt32(buyingpoint.Replace(StringDecoder.Decode("/"), string.Empty)) - Convert.ToInt32(sellingpoint.Replace(StringDecoder.Decode("/"), string.Empty))).ToString();
                                            }));
                                        }
                                        ContractsGrid.Invoke(new Action(() =>
                                        {
                                            ContractsGrid[9, i].Value = buyingpoint;
                                        }));
                                        ContractsGrid.Invoke(new Action(() =>
                                        {
                                            ContractsGrid[10, i].Value = sellingpoint;
                                        }));
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Invoke(new Action(() =>
                        {
                            Program.LogMessage(ex.ToString());
                        }));
                    }
                }

                // Buy transactions: record the trade, maybe copy it, then subscribe to its
                // contract updates.
                if (e.Message.Contains("\"action\":\"buy\"") && !e.Message.Contains("\"error\":"))
                {
                    try
                    {
                        TransactionMessage first = JsonConvert.DeserializeObject<TransactionMessage>(e.Message);

                        string contractId = first.transaction.contract_id;
                        string symbol = first.transaction.symbol;
                        string transaction_time = first.transaction.transaction_time.ToString();
                        string date_expiry = first.transaction.date_expiry.ToString();
                        string amount = first.transaction.amount;
                        // tria keeps the raw date_expiry text; it is passed as the duration when a
                        // tick trade is copied.
                        string tria = first.transaction.date_expiry.ToString();
                        // Seconds from purchase to expiry, e.g. transaction_time 1000 and
                        // date_expiry 1300 give "300".
                        string totime = (ParseDouble(first.transaction.date_expiry.ToString()) - ParseDouble(first.transaction.transaction_time.ToString())).ToString();
                        if (IsCryptoCurrency)
                        {
                            // The first character of amount is dropped before parsing, e.g.
                            // "-10.5" becomes 10.5, which is then formatted for the account's
                            // currency.
                            amount = ParseDouble(amount.Remove(0, 1)).ToString("F");
                        }
                        else
                        {
                            amount = ParseDouble(amount.Remove(0, 1)).ToString("F3");
                        }
                        double transint = Convert.ToDouble(transaction_time);
                        double expynt = Convert.ToDouble(date_expiry);
                        DateTime transtype = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                        DateTime expnytype = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                        // Both timestamps are Unix seconds added to an unconverted epoch, so the
                        // grid shows the UTC clock time.
                        transtype = transtype.AddSeconds(transint);
                        expnytype = expnytype.AddSeconds(expynt);
                        transaction_time = transtype.ToLongTimeString();
                        date_expiry = expnytype.ToLongTimeString();
                        string longcd = first.transaction.longcode;
                        string CallPut;
                        // Same longcode mapping as the sell block, so CallPut holds TP_SELL,
                        // SL_SELL or SELL.
                        if (longcd.Contains("exceed"))
                        {
                            CallPut = "TP_SELL";
                        }
                        else if (longcd.Contains("fall below"))
                        {
                            CallPut = "SL_SELL";
                        }
                        else
                        {
                            CallPut = "SELL";
                        }
                        // The unit defaults to seconds. Minute and hour contracts turn totime into
                        // whole units by integer division, e.g. 300 seconds → "5" minutes, 7200
                        // seconds → "2" hours.
                        string IsTick = "s";
                        if (longcd.Contains("t ticks"))
                        {
                            IsTick = "s";
                        }
                        else if (longcd.Contains(" minutes "))
                        {
                            IsTick = "m";
                            int mins = int.Parse(totime) / 60;
                            totime = mins.ToString();
                        }
                        else if (longcd.Contains(" hours "))
                        {
                            IsTick = "h";
                            int hours = int.Parse(totime) / 3600;
                            totime = hours.ToString();
                        }
                        // The row is added before any copy decision, so it appears even when
                        // copying is off or blocked by a limit.
                        Program.AddSecondGridRow(contractId, symbol, CallPut, transaction_time, date_expiry, amount);
                        try
                        {
                            // The copy decision reads several controls and runs on the UI thread.
                            // A return inside this lambda only leaves the lambda, so the contract
                            // request below is still sent.
                            Invoke(new Action(() =>
                            {
                                if (CopyTradesCheck.Checked)
                                {
                                    // The stake starts at "1". Mode 0 takes the manual box text,
                                    // and mode 1 takes a percentage of this trade's amount rounded
                                    // to five places, e.g. amount 10 at 20 percent gives 2. Both
                                    // replace "-" with "/".
                                    string stake = "1";
                                    if (ModeCombo.SelectedIndex == 0)
                                    {
                                        stake = ManualStakeBox.Text.Replace("-", "/");
                                    }
                                    else if (ModeCombo.SelectedIndex == 1)
                                    {
                                        stake = Math.Round(ParseDouble(amount) * ParseDouble(StakePercentUpDown.Value.ToString()) / 100, 5).ToString().Replace("-", "/");
                                    }
                                    // In this mode limits are measured against BaseValue. With
                                    // BaseValue 100, client balance 85 and a limit of 10, the loss
                                    // is 15 > 10 and no order is placed. With balance 120 and a
                                    // take-profit of 15, the gain is 20 > 15 and copying also
                                    // stops.
                                    if (ModeSelector.SelectedIndex == 1)
                                    {
                                        double FarkTpEsitlenecek2 = ParseDouble(ClientBalanceBox.Text) - ParseDouble(BaseValue);
                                        if (FarkTpEsitlenecek2 < 0)
                                        {
                                            if (Math.Abs(FarkTpEsitlenecek2) > ParseDouble(BaseValue) * ParseDouble(LimitUpDown.Value.ToString()) / 100)
                                            {
                                                Invoke(new Action(() =>
                                                {
                                                    Program.LogMessage("max loss " + LimitUpDown.Value.ToString() + " basildi");
                                                }));
                                                return;
                                            }
                                        }
                                        if (FarkTpEsitlenecek2 > 0)
                                        {
                                            if (Math.Abs(FarkTpEsitlenecek2) > ParseDouble(BaseValue) * ParseDouble(TakeProfitUpDown.Value.ToString()) / 100)
                                            {
                                                Invoke(new Action(() =>
                                                {
                                                    Program.LogMessage("tip " + TakeProfitUpDown.Value.ToString() + " basildi");
                                                }));
                                                return;
                                            }
                                        }
                                    }
                                    // A message containing tick": is copied as a tick trade, using
                                    // "t", the raw expiry text and unit "s". Any other message is
                                    // copied with "d", the computed duration and its unit.
                                    if (e.Message.Contains("tick\":"))
                                    {
                                        Program.LogMessage("📩" + symbol + "│" + CallPut + "│" + date_expiry);
                                        // IsInTimeWindow returning true blocks the new order and
                                        // only logs.
                                        if (IsInTimeWindow())
                                        {
                                            Program.LogMessage("you have open trade not selled");
                                            return;
                                        }
                                        PlaceOrder(symbol, CallPut, stake, "t", tria, "s");
                                    }
                                    else
                                    {
                                        Program.LogMessage("📩" + symbol + "│" + CallPut + "│" + totime + "│" + IsTick);
                                        if (IsInTimeWindow())
                                        {
                                            Program.LogMessage("you have open trade not selled");
                                            return;
                                        }
                                        PlaceOrder(symbol, CallPut, stake, "d", totime, IsTick);
                                    }

                                }
                            }));
                        }
                        catch (Exception ex)
                        {
                            // This catch runs on the handler's thread, and LogMessage is called
                            // here without Invoke.
                            Program.LogMessage("" + ex);
                        }

                        // Subscribing by contract id is what feeds the open-contract block above
                        // for this trade.
                        Invoke(new Action(() =>
                        {
                            NewSocket.Send("{\"proposal_open_contract\":1,\"contract_id\":" + contractId + "}");
                        }));

                    }
                    catch (Exception ex)
                    {
                        Invoke(new Action(() =>
                        {
                            Program.LogMessage(ex.ToString());
                        }));
                    }
                }
                // Buy replies carry the balance after the purchase, which replaces the displayed
                // balance.
                if (e.Message.Contains("\"msg_type\":\"buy\"") && !e.Message.Contains("\"error\":"))
                {
                    try
                    {
                        BuyMessage objmybalance = JsonConvert.DeserializeObject<BuyMessage>(e.Message);
                        if (IsCryptoCurrency)
                        {
                            Invoke(new Action(() =>
                            {
                                BalanceBox.Text = ParseDouble(objmybalance.buy.balance_after).ToString("F");
                            }));
                        }
                        else
                        {
                            Invoke(new Action(() =>
                            {
                                BalanceBox.Text = ParseDouble(objmybalance.buy.balance_after).ToString("F3");
                            }));
                        }
                    }
                    catch (Exception ex)
                    {
                        Invoke(new Action(() =>
                        {
                            Program.LogMessage(ex.ToString());
                        }));
                    }
                }
                // Statement replies set the start-of-day balance. Only replies with req_id 0 that
                // contain "account_statement" are used.
                if (e.Message.Contains("\"msg_type\":\"statement\"") && !e.Message.Contains("\"error\":"))
                {
                    try
                    {
                        StatementMessage Lsonss = JsonConvert.DeserializeObject<StatementMessage>(e.Message);
                        if (e.Message.Contains("account_statement") && Lsonss.req_id == 0)
                        {
                            int count = Lsonss.statement.count;
                            if (count == 0)
                            {
                                // With no transactions, the current BalanceBox text is taken as
                                // the start balance; it is read on the handler's thread.
                                StartOfDayBalance = BalanceBox.Text;
                            }
                            // The balance is rebuilt from the last listed transaction,
                            // transactions[count - 1]. For a sell with balance_after 110 and
                            // amount 10, the start is 110 − 10 = 100. A buy adds the amount
                            // instead, and ask or bid use balance_after as it is.
                            if (count > 0)
                            {
                                if (Lsonss.statement.transactions[count - 1].action_type == "sell")
                                {
                                    StartOfDayBalance = (ParseDouble(Lsonss.statement.transactions[count - 1].balance_after) - ParseDouble(Lsonss.statement.transactions[count - 1].amount)).ToString("").Replace("/", "-");
                                }
                                else if (Lsonss.statement.transactions[count - 1].action_type == "buy")
                                {
                                    StartOfDayBalance = (ParseDouble(Lsonss.statement.transactions[count - 1].balance_after) + ParseDouble(Lsonss.statement.transactions[count - 1].amount)).ToString("").Replace("/", "-");
                                }
                                else if (Lsonss.statement.transactions[count - 1].action_type == "ask")
                                {
                                    StartOfDayBalance = ParseDouble(Lsonss.statement.transactions[count - 1].balance_after).ToString("").Replace("/", "-");
                                }
                                else if (Lsonss.statement.transactions[count - 1].action_type == "bid")
                                {
                                    StartOfDayBalance = ParseDouble(Lsonss.statement.transactions[count - 1].balance_after).ToString("").Replace("/", "-");
                                }
                            }
                            // Profit is the shown balance minus the start balance, e.g. 105 − 100
                            // = 5. The crypto branch uses the general format, the other branch
                            // "F3".
                            if (IsCryptoCurrency)
                            {
                                Invoke(new Action(() =>
                                {
                                    ProfitBox.Text = (ParseDouble(BalanceBox.Text) - ParseDouble(StartOfDayBalance)).ToString("");
                                }));
                            }
                            else
                            {
                                Invoke(new Action(() =>
                                {
                                    ProfitBox.Text = (ParseDouble(BalanceBox.Text) - ParseDouble(StartOfDayBalance)).ToString("F3");
                                }));
                            }
                            // StartOfDayBalance is normalized only after the profit is computed,
                            // so the profit uses the unrounded value.
                            if (IsCryptoCurrency)
                            {
                                StartOfDayBalance = ParseDouble(StartOfDayBalance).ToString("F");
                            }
                            else
                            {
                                StartOfDayBalance = ParseDouble(StartOfDayBalance).ToString("F3");
                            }
                            Invoke(new Action(() =>
                            {
                                Program.LogMessage("💰" + StartOfDayBalance);
                            }));
                            // HasStatementBalance is set unless the parsed value equals -1; this
                            // block never clears it.
                            if (ParseDouble(StartOfDayBalance) != -1)
                            {
                                HasStatementBalance = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Invoke(new Action(() =>
                        {
                            Program.LogMessage(ex.ToString());
                        }));
                    }
                }
                // Proposal errors are logged as the raw message. If the message cannot be read as
                // a BuyMessage, the exception is logged instead.
                if (e.Message.Contains("error") && e.Message.Contains("\"msg_type\":\"proposal\""))
                {
                    try
                    {
                        BuyMessage objmyerr = JsonConvert.DeserializeObject<BuyMessage>(e.Message);
                        Invoke(new Action(() =>
                        {
                            Program.LogMessage(e.Message);
                        }));
                    }
                    catch (Exception ex)
                    {
                        Invoke(new Action(() =>
                        {
                            Program.LogMessage(ex.ToString());
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                Invoke(new Action(() =>
                {
                    Program.LogMessage(ex.ToString());
                }));
            }
        }

        /// <summary>
        /// async void: the caller cannot await this method or see its exceptions, and the empty
        /// catch discards any that occur.
        /// </summary>
        public async void ScheduleReconnect()
        {
            try
            {
                Invoke(new Action(() =>
                {
                    Program.LogMessage("websocket disconnected , trying to reconnection after 30 seconds");
                }));
                // The method returns to its caller here and resumes after 30,000 ms, i.e. 30
                // seconds.
                await Task.Delay(30000);
                // Reconnects only when the button reads "START"; any other text, such as "STOP"
                // after a successful authorize, skips ConnectAsync. ConnectAsync itself is started
                // through Invoke on the UI thread.
                if (ConnectButton.Text == "START")
                {
                    Invoke(new Action(() =>
                    {
                        ConnectAsync();
                    }));
                }
            }
            catch { }
        }
    }
}
