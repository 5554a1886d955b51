/*
 * Handles each text message from the trading WebSocket by testing it for decoded marker substrings
 * and running every block whose test passes. The blocks are independent `if` statements, not an
 * else-if chain, so a single message can pass through several of them. Matching blocks deserialize
 * the JSON into message types with Newtonsoft.Json and update shared form state (currency code,
 * crypto flag, authorization, highest balance, base value). UI changes and log lines go through
 * `Invoke`, and some blocks send follow-up requests over `ActiveSocket`. A transaction handler
 * adds grid rows keyed by contract id, and the later transaction and contract handlers find those
 * rows again by searching column 1 for the same id. A random-string helper at the end draws
 * characters from a cryptographic generator.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using WebSocket4Net;

namespace App.Monitoring;

public partial class TradingForm : Form
{
    /// <summary>
    /// The control updates and `Program.LogMessage` calls below are wrapped in `Invoke` so they run
    /// on the form's thread, whichever thread raises this event. One decoded marker recurs in most
    /// of the tests. Most blocks require it to be absent, while the restart block and the final
    /// block require it to be present.
    /// </summary>
    private void OnSocketMessageReceived(object sender, MessageReceivedEventArgs e)
    {
        // This outer catch is the last resort for anything that escapes the inner blocks. For
        // example, a null `e.Message` makes the first `Contains` throw, and that exception is
        // logged here.
        try
        {
            // Logs a text fragment cut out of the raw message rather than parsed from JSON. The
            // empty catch below drops the message silently if any of the cuts fails.
            if (e.Message.Contains(StringDecoder.Decode("`Ŷɱͭѳ")) && !e.Message.Contains(StringDecoder.Decode("")))
            {
                try
                {
                    string detail = e.Message;
                    // The cut starts seven characters past the start of the decoded substring and
                    // ends before the next decoded delimiter. If the delimiter is missing,
                    // `IndexOf` gives -1 and `Substring(0, -1)` throws.
                    detail = detail.Substring(detail.IndexOf(StringDecoder.Decode("")) + 7);
                    detail = detail.Substring(0, detail.IndexOf(StringDecoder.Decode("|")));
                    // Trims one character from the end and three from the start. For example, a
                    // ten-character segment keeps its characters at positions 3 through 8, six
                    // characters in all.
                    detail = detail.Remove(detail.Length - 1);
                    detail = detail.Remove(0, 3);
                    Invoke(new Action(delegate
                    {
                        Program.LogMessage(StringDecoder.Decode("") + detail);
                    }));
                }
                catch
                {
                }
            }
            // Reads a numeric `time` field as Unix seconds and logs it as a clock time.
            if (e.Message.Contains(StringDecoder.Decode("")) && !e.Message.Contains(StringDecoder.Decode("`Ŷɱͭѳ")))
            {
                try
                {
                    int time = JsonConvert.DeserializeObject<TimeMessage>(e.Message).time;
                    // The epoch is built without a time zone and never converted, so the logged
                    // value is UTC wall-clock time. For example, time = 90 becomes 00:01:30,
                    // formatted by the current culture's long time pattern.
                    DateTime serverTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                    serverTime = serverTime.AddSeconds(time);
                    Invoke(new Action(delegate
                    {
                        Program.LogMessage(StringDecoder.Decode("") + serverTime.ToLongTimeString());
                    }));
                }
                catch
                {
                }
            }
            // Handles the authorization reply: it records the account currency, shows the balance,
            // marks the client authorized, locks the token box and sends the follow-up requests.
            if (e.Message.Contains(StringDecoder.Decode("")) && !e.Message.Contains(StringDecoder.Decode("`Ŷɱͭѳ")))
            {
                try
                {
                    AuthorizeMessage authorizeMessage = JsonConvert.DeserializeObject<AuthorizeMessage>(e.Message);
                    // If the reported currency equals the decoded comparison value, a decoded
                    // fallback code is stored in its place.
                    if (authorizeMessage.authorize.currency != StringDecoder.Decode(""))
                    {
                        ClientCurrencyCode = authorizeMessage.authorize.currency;
                    }
                    else
                    {
                        ClientCurrencyCode = StringDecoder.Decode("VőɅ");
                    }
                    // This is a substring test against one decoded string, so a currency counts as
                    // crypto if its text appears anywhere inside that string. A null currency
                    // makes `Contains` throw, and the catch below logs it.
                    IsClientCryptoCurrency = StringDecoder.Decode("").Contains(authorizeMessage.authorize.currency);
                    // Every balance shown in this file uses the same pair of decoded format
                    // strings. This flag picks one of them here and in the balance, buy,
                    // transaction and statement handlers.
                    if (IsClientCryptoCurrency)
                    {
                        Invoke(new Action(delegate
                        {
                            ClientBalanceBox.Text = ParseDouble(authorizeMessage.authorize.balance).ToString(StringDecoder.Decode(""));
                        }));
                    }
                    else
                    {
                        Invoke(new Action(delegate
                        {
                            ClientBalanceBox.Text = ParseDouble(authorizeMessage.authorize.balance).ToString(StringDecoder.Decode("4ĭȲ̱"));
                        }));
                    }
                    Invoke(new Action(delegate
                    {
                        Program.LogMessage(StringDecoder.Decode(""));
                    }));
                    // Set before the button and token box change, and before any follow-up request
                    // is sent.
                    IsClientAuthorized = true;
                    Invoke(new Action(delegate
                    {
                        ClientConnectButton.Text = StringDecoder.Decode("");
                        ClientConnectButton.BackColor = Color.Green;
                        ClientTokenBox.Enabled = false;
                    }));
                    // Three requests go out in this fixed order, each marshalled to the form's
                    // thread. `SendDailyRange2` is then called directly on the event's thread.
                    Invoke(new Action(delegate
                    {
                        ActiveSocket.Send(StringDecoder.Decode(""));
                    }));
                    Invoke(new Action(delegate
                    {
                        ActiveSocket.Send(StringDecoder.Decode(""));
                    }));
                    Invoke(new Action(delegate
                    {
                        ActiveSocket.Send(StringDecoder.Decode(""));
                    }));
                    SendDailyRange2();
                }
                catch (Exception ex)
                {
                    Exception caught = ex;
                    Invoke(new Action(delegate
                    {
                        Program.LogMessage(caught.ToString());
                    }));
                }
            }
            // Handles the restart case. The message must contain both this decoded value and the
            // recurring marker, and the block acts only while `IsClientRestarting` is set.
            if (e.Message.Contains(StringDecoder.Decode("")) && e.Message.Contains(StringDecoder.Decode("`Ŷɱͭѳ")))
            {
                try
                {
                    if (IsClientRestarting)
                    {
                        Invoke(new Action(delegate
                        {
                            Program.LogMessage(StringDecoder.Decode(""));
                        }));
                        // The flag is cleared before the socket is closed, so a second matching
                        // message that arrives later does not start another close-and-retry cycle.
                        IsClientRestarting = false;
                        ActiveSocket.Close();
                        RetryConnectAfterDelay();
                    }
                }
                catch (Exception ex2)
                {
                    Exception caught2 = ex2;
                    Invoke(new Action(delegate
                    {
                        Program.LogMessage(caught2.ToString());
                    }));
                }
            }
            // Handles a balance update. It refreshes the balance box, seeds the highest balance
            // once and logs the formatted value.
            if (e.Message.Contains(StringDecoder.Decode("")) && !e.Message.Contains(StringDecoder.Decode("`Ŷɱͭѳ")))
            {
                try
                {
                    BalanceMessage balanceMessage = JsonConvert.DeserializeObject<BalanceMessage>(e.Message);
                    if (!IsClientCryptoCurrency)
                    {
                        Invoke(new Action(delegate
                        {
                            ClientBalanceBox.Text = ParseDouble(balanceMessage.balance.balance).ToString(StringDecoder.Decode("4ĭȲ̱"));
                        }));
                    }
                    else
                    {
                        Invoke(new Action(delegate
                        {
                            ClientBalanceBox.Text = ParseDouble(balanceMessage.balance.balance).ToString(StringDecoder.Decode(""));
                        }));
                    }
                    // `ClientHighestBalance` is seeded only while it parses to zero. For example,
                    // with "0" stored and a balance of "125.4" arriving, it becomes "125.4"; later
                    // balances do not change it here.
                    if (ParseDouble(ClientHighestBalance) == 0.0)
                    {
                        ClientHighestBalance = balanceMessage.balance.balance;
                    }
                    // Formatted with the same crypto or fiat format string as the box, so the log
                    // line matches what the box shows.
                    string balanceText = StringDecoder.Decode("");
                    if (IsClientCryptoCurrency)
                    {
                        balanceText = ParseDouble(balanceMessage.balance.balance).ToString(StringDecoder.Decode(""));
                    }
                    else
                    {
                        balanceText = ParseDouble(balanceMessage.balance.balance).ToString(StringDecoder.Decode("4ĭȲ̱"));
                    }
                    Invoke(new Action(delegate
                    {
                        Program.LogMessage(StringDecoder.Decode("") + balanceText);
                    }));
                }
                catch (Exception ex3)
                {
                    Exception caught3 = ex3;
                    Invoke(new Action(delegate
                    {
                        Program.LogMessage(caught3.ToString());
                    }));
                }
            }
            // Handles a transaction message. It logs a summary line, shows the new balance and
            // writes the formatted amount into every grid row whose column 1 contains the contract
            // id.
            if (e.Message.Contains(StringDecoder.Decode("")) && e.Message.Contains(StringDecoder.Decode("")) && !e.Message.Contains(StringDecoder.Decode("`Ŷɱͭѳ")))
            {
                try
                {
                    string contractType;
                    TransactionMessage transactionMessage = JsonConvert.DeserializeObject<TransactionMessage>(e.Message);
                    string longcode = transactionMessage.transaction.longcode;
                    // The contract type label comes from the longcode: the first decoded substring
                    // found wins, and the third label covers every other case.
                    if (longcode.Contains(StringDecoder.Decode("")))
                    {
                        contractType = StringDecoder.Decode("GłɎ͍");
                    }
                    else if (longcode.Contains(StringDecoder.Decode("iūɴͧѳ")))
                    {
                        contractType = StringDecoder.Decode("Sŗɕ");
                    }
                    else
                    {
                        contractType = StringDecoder.Decode("lŮ");
                    }
                    Invoke(new Action(delegate
                    {
                        Program.LogMessage(StringDecoder.Decode("") + transactionMessage.transaction.symbol + StringDecoder.Decode("!") + contractType + StringDecoder.Decode("!") + transactionMessage.transaction.amount);
                    }));
                    // This id is what later ties the message to its grid row.
                    string contractId = transactionMessage.transaction.contract_id;
                    string balanceText = StringDecoder.Decode("");
                    if (!IsClientCryptoCurrency)
                    {
                        balanceText = ParseDouble(transactionMessage.transaction.balance).ToString(StringDecoder.Decode("4ĭȲ̱"));
                    }
                    else
                    {
                        balanceText = ParseDouble(transactionMessage.transaction.balance).ToString(StringDecoder.Decode(""));
                    }
                    Invoke(new Action(delegate
                    {
                        Invoke(new Action(delegate
                        {
                            ClientBalanceBox.Text = balanceText;
                        }));
                    }));
                    // The amount is formatted before it is written to the grid, and that formatted
                    // text is parsed again to choose the cell colour.
                    string amountText = StringDecoder.Decode("");
                    if (!IsClientCryptoCurrency)
                    {
                        amountText = ParseDouble(transactionMessage.transaction.amount).ToString(StringDecoder.Decode("4ĭȲ̱"));
                    }
                    else
                    {
                        amountText = ParseDouble(transactionMessage.transaction.amount).ToString(StringDecoder.Decode(""));
                    }
                    // Column 1 is matched with `Contains`, so every row whose text includes the id
                    // is updated, not only the first one. `Invoke` waits for its delegate to
                    // finish, so each delegate sees the current `rowIndex` before the loop
                    // increments it.
                    if (PairsGrid.RowCount > 0)
                    {
                        int rowIndex = 0;
                        while (rowIndex < PairsGrid.RowCount)
                        {
                            if (PairsGrid[1, rowIndex].Value.ToString().Contains(contractId))
                            {
                                PairsGrid.Invoke(new Action(delegate
                                {
                                    PairsGrid[7, rowIndex].Value = amountText;
                                }));
                                // An amount that parses to zero colours column 7 red; any other
                                // value colours it green.
                                if (ParseDouble(amountText) == 0.0)
                                {
                                    PairsGrid.Invoke(new Action(delegate
                                    {
                                        PairsGrid[7, rowIndex].Style.BackColor = Color.Red;
                                    }));
                                }
                                else
                                {
                                    PairsGrid.Invoke(new Action(delegate
                                    {
                                        PairsGrid[7, rowIndex].Style.BackColor = Color.Green;
                                    }));
                                }
                            }
                            rowIndex++;
                        }
                        // After the scan, the grid scrolls so the first cell of the last row is
                        // the first one displayed.
                        PairsGrid.Invoke(new Action(delegate
                        {
                            PairsGrid.FirstDisplayedCell = PairsGrid.Rows[PairsGrid.Rows.Count - 1].Cells[0];
                        }));
                    }
                    else
                    {
                        // With an empty grid there is no row to update, so only a decoded notice
                        // is logged.
                        Invoke(new Action(delegate
                        {
                            Program.LogMessage(StringDecoder.Decode(""));
                        }));
                    }
                }
                catch (Exception ex4)
                {
                    Exception caught4 = ex4;
                    Invoke(new Action(delegate
                    {
                        Program.LogMessage(caught4.ToString());
                    }));
                }
            }
            // Handles an open-contract update. It writes the bid price, the spot difference in
            // points, the entry spot and the current spot into the matching rows, in columns 7 to
            // 10.
            if (e.Message.Contains(StringDecoder.Decode("")) && e.Message.Contains(StringDecoder.Decode("")) && e.Message.Contains(StringDecoder.Decode("")))
            {
                try
                {
                    ContractMessage contractMessage = JsonConvert.DeserializeObject<ContractMessage>(e.Message);
                    string contractId = contractMessage.proposal_open_contract.contract_id;
                    string bidPrice = contractMessage.proposal_open_contract.bid_price;
                    string entrySpot = contractMessage.proposal_open_contract.entry_spot;
                    string currentSpot = contractMessage.proposal_open_contract.current_spot;
                    // When the message carries this decoded value, the exit tick replaces the
                    // current spot, so the row shows the final spot.
                    if (e.Message.Contains(StringDecoder.Decode("")))
                    {
                        currentSpot = contractMessage.proposal_open_contract.exit_tick;
                    }
                    // Pads the shorter spot string with trailing zeros so both strings have the
                    // same length before they are turned into integers. For example, entry length
                    // 6 and current length 4 append "00" to the current spot. A null spot makes
                    // `Length` throw, the empty catch skips the padding, and processing continues.
                    try
                    {
                        if (entrySpot.Length > currentSpot.Length)
                        {
                            currentSpot += new string('0', entrySpot.Length - currentSpot.Length);
                        }
                        else
                        {
                            entrySpot += new string('0', currentSpot.Length - entrySpot.Length);
                        }
                    }
                    catch
                    {
                    }
                    if (PairsGrid.RowCount > 0)
                    {
                        int rowIndex = 0;
                        while (rowIndex < PairsGrid.RowCount)
                        {
                            // Any failure while updating a matching row, such as `Convert.ToInt32`
                            // rejecting or overflowing on a spot string, is swallowed by the empty
                            // catch, and the loop moves on to the next row.
                            if (PairsGrid[1, rowIndex].Value.ToString().Contains(contractId))
                            {
                                try
                                {
                                    PairsGrid.Invoke(new Action(delegate
                                    {
                                        PairsGrid[7, rowIndex].Value = bidPrice;
                                    }));
                                    // These tests use the same decoded labels that the transaction
                                    // handlers give as contract types. For the first label the
                                    // difference is current minus entry; for the second it is
                                    // entry minus current. For example, if the stripped strings
                                    // are 12345 and 12300, the first label writes -45 and the
                                    // second writes 45. If neither label is present, column 8 is
                                    // left unchanged.
                                    if (e.Message.Contains(StringDecoder.Decode("GłɎ͍")))
                                    {
                                        PairsGrid.Invoke(new Action(delegate
                                        {
                                            PairsGrid[8, rowIndex].Value = (Convert.ToInt32(currentSpot.Replace(StringDecoder.Decode("/"), string.Empty)) - Convert.ToInt32(entrySpot.Replace(StringDecoder.Decode("/"), string.Empty))).ToString();
                                        }));
                                    }
                                    if (e.Message.Contains(StringDecoder.Decode("Sŗɕ")))
                                    {
                                        PairsGrid.Invoke(new Action(delegate
                                        {
                                            PairsGrid[8, rowIndex].Value = (Convert.ToInt32(entrySpot.Replace(StringDecoder.Decode("/"), string.Empty)) - Convert.ToInt32(currentSpot.Replace(StringDecoder.Decode("/"), string.Empty))).ToString();
                                        }));
                                    }
                                    // Columns 9 and 10 receive the padded strings, not the raw
                                    // values from the message.
                                    PairsGrid.Invoke(new Action(delegate
                                    {
                                        PairsGrid[9, rowIndex].Value = entrySpot;
                                    }));
                                    PairsGrid.Invoke(new Action(delegate
                                    {
                                        PairsGrid[10, rowIndex].Value = currentSpot;
                                    }));
                                }
                                catch
                                {
                                }
                            }
                            rowIndex++;
                        }
                    }
                }
                catch (Exception ex5)
                {
                    Exception caught5 = ex5;
                    Invoke(new Action(delegate
                    {
                        Program.LogMessage(caught5.ToString());
                    }));
                }
            }
            // Handles a buy reply. Only the balance box is refreshed, from `balance_after`.
            if (e.Message.Contains(StringDecoder.Decode("")) && !e.Message.Contains(StringDecoder.Decode("`Ŷɱͭѳ")))
            {
                try
                {
                    BuyMessage buyMessage = JsonConvert.DeserializeObject<BuyMessage>(e.Message);
                    if (IsClientCryptoCurrency)
                    {
                        Invoke(new Action(delegate
                        {
                            ClientBalanceBox.Text = ParseDouble(buyMessage.buy.balance_after).ToString(StringDecoder.Decode(""));
                        }));
                    }
                    else
                    {
                        Invoke(new Action(delegate
                        {
                            ClientBalanceBox.Text = ParseDouble(buyMessage.buy.balance_after).ToString(StringDecoder.Decode("4ĭȲ̱"));
                        }));
                    }
                }
                catch (Exception ex6)
                {
                    Exception caught6 = ex6;
                    Invoke(new Action(delegate
                    {
                        Program.LogMessage(caught6.ToString());
                    }));
                }
            }
            // Handles a new transaction. It converts the purchase and expiry times to clock times,
            // adds a grid row through `Program.AddFirstGridRow` and sends a request built around
            // the contract id.
            if (e.Message.Contains(StringDecoder.Decode("")) && e.Message.Contains(StringDecoder.Decode("")) && !e.Message.Contains(StringDecoder.Decode("`Ŷɱͭѳ")))
            {
                try
                {
                    string contractType;
                    TransactionMessage transactionMessage = JsonConvert.DeserializeObject<TransactionMessage>(e.Message);
                    string contractId = transactionMessage.transaction.contract_id;
                    string symbol = transactionMessage.transaction.symbol;
                    string purchaseTime = transactionMessage.transaction.transaction_time.ToString();
                    string expiryTime = transactionMessage.transaction.date_expiry.ToString();
                    string amount = transactionMessage.transaction.amount;
                    // The first character of the amount is removed before parsing. An empty amount
                    // makes `Remove` throw, and the catch below logs it.
                    if (!IsClientCryptoCurrency)
                    {
                        amount = ParseDouble(amount.Remove(0, 1)).ToString(StringDecoder.Decode("4ĭȲ̱"));
                    }
                    else
                    {
                        amount = ParseDouble(amount.Remove(0, 1)).ToString(StringDecoder.Decode(""));
                    }
                    // The purchase and expiry values are Unix seconds, turned into UTC clock text.
                    // For example, 3600 becomes 01:00:00 in the current culture's long time
                    // pattern.
                    double purchaseSeconds = Convert.ToDouble(purchaseTime);
                    double expirySeconds = Convert.ToDouble(expiryTime);
                    DateTime purchaseDate = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                    DateTime expiryDate = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                    purchaseDate = purchaseDate.AddSeconds(purchaseSeconds);
                    expiryDate = expiryDate.AddSeconds(expirySeconds);
                    purchaseTime = purchaseDate.ToLongTimeString();
                    expiryTime = expiryDate.ToLongTimeString();
                    string longcode = transactionMessage.transaction.longcode;
                    if (longcode.Contains(StringDecoder.Decode("")))
                    {
                        contractType = StringDecoder.Decode("GłɎ͍");
                    }
                    else if (longcode.Contains(StringDecoder.Decode("iūɴͧѳ")))
                    {
                        contractType = StringDecoder.Decode("Sŗɕ");
                    }
                    else
                    {
                        contractType = StringDecoder.Decode("lŮ");
                    }
                    Invoke(new Action(delegate
                    {
                        // The new row carries the contract id that the transaction and
                        // contract-update handlers later search for in column 1.
                        Program.AddFirstGridRow(contractId, symbol, contractType, purchaseTime, expiryTime, amount);
                    }));
                    Invoke(new Action(delegate
                    {
                        // Marshalled to the form's thread like the other sends in this method.
                        ActiveSocket.Send(StringDecoder.Decode("") + contractId + StringDecoder.Decode(""));
                    }));
                }
                catch (Exception ex7)
                {
                    Exception caught7 = ex7;
                    Invoke(new Action(delegate
                    {
                        Program.LogMessage(caught7.ToString());
                    }));
                }
            }
            // Handles a profit table. It totals buy and sell prices, counts wins and losses and
            // passes the results to `UpdateStats` and `SendStatus`.
            if (e.Message.Contains(StringDecoder.Decode("")) && !e.Message.Contains(StringDecoder.Decode("`Ŷɱͭѳ")))
            {
                try
                {
                    ProfitTableMessage profitTableMessage = JsonConvert.DeserializeObject<ProfitTableMessage>(e.Message);
                    // Only the reply whose `echo_req.req_id` is 1, and which also contains the
                    // decoded value, is processed; other profit-table replies are ignored.
                    if (e.Message.Contains(StringDecoder.Decode("")) && profitTableMessage.echo_req.req_id == 1)
                    {
                        double totalBuy = 0.0;
                        double totalSell = 0.0;
                        int wonCount = 0;
                        int lostCount = 0;
                        // The loop runs to the reported `count`. A count larger than the
                        // transactions list makes the indexer throw, and the catch below logs it.
                        for (int i = 0; i < profitTableMessage.profit_table.count; i++)
                        {
                            string appId = profitTableMessage.profit_table.transactions[i].app_id.ToString();
                            string buyPrice = profitTableMessage.profit_table.transactions[i].buy_price.ToString().Replace(StringDecoder.Decode("/"), StringDecoder.Decode("-"));
                            string sellPrice = profitTableMessage.profit_table.transactions[i].sell_price.ToString().Replace(StringDecoder.Decode("/"), StringDecoder.Decode("-"));
                            // With `FilterByAppId` on, only rows whose app id equals the decoded
                            // id are counted; with it off, every row is counted. A sell price of
                            // zero counts as a loss; any other value counts as a win.
                            if (FilterByAppId && appId == StringDecoder.Decode("4ļȴ̷б"))
                            {
                                totalBuy += ParseDouble(buyPrice);
                                totalSell += ParseDouble(sellPrice);
                                if (ParseDouble(sellPrice) == 0.0)
                                {
                                    lostCount++;
                                }
                                else
                                {
                                    wonCount++;
                                }
                            }
                            else if (!FilterByAppId)
                            {
                                totalBuy += ParseDouble(buyPrice);
                                totalSell += ParseDouble(sellPrice);
                                if (ParseDouble(sellPrice) == 0.0)
                                {
                                    lostCount++;
                                }
                                else
                                {
                                    wonCount++;
                                }
                            }
                        }
                        // The net result is total sell minus total buy. For example, buys of 10
                        // and 10 with sells of 19 and 0 give -1, with one win and one loss.
                        UpdateStats(totalSell - totalBuy, wonCount, lostCount);
                        // The range end chosen in `RangeForm` is formatted, parsed back, converted
                        // to Unix seconds and sent along with the purchase time of the last
                        // transaction in the list.
                        if (profitTableMessage.profit_table.count > 0)
                        {
                            SendStatus(ToUnixSeconds(DateTime.Parse(Program.MainForm.RangeForm.ToPicker.Value.ToString(StringDecoder.Decode("")))), profitTableMessage.profit_table.transactions[profitTableMessage.profit_table.transactions.Count - 1].purchase_time);
                        }
                    }
                }
                catch (Exception ex8)
                {
                    Exception caught8 = ex8;
                    Invoke(new Action(delegate
                    {
                        Program.LogMessage(caught8.ToString());
                    }));
                }
            }
            // Handles a statement to find the starting balance `BaseValue`. Profit is then the
            // current balance box minus that value.
            if (e.Message.Contains(StringDecoder.Decode("")) && !e.Message.Contains(StringDecoder.Decode("`Ŷɱͭѳ")))
            {
                try
                {
                    StatementMessage statementMessage = JsonConvert.DeserializeObject<StatementMessage>(e.Message);
                    // Only the reply with `req_id` 0 is used.
                    if (e.Message.Contains(StringDecoder.Decode("")) && statementMessage.req_id == 0)
                    {
                        int count = statementMessage.statement.count;
                        // With no transactions, the starting balance is taken to be whatever the
                        // balance box currently shows.
                        if (count == 0)
                        {
                            BaseValue = ClientBalanceBox.Text;
                        }
                        // Only the last transaction in the list decides the value. For the first
                        // decoded action type the amount is subtracted from `balance_after`; for
                        // the second it is added; for the other two `balance_after` is used as is.
                        // For example, balance_after 100 and amount 20 give 80 or 120. Any other
                        // action type leaves `BaseValue` unchanged.
                        if (count > 0)
                        {
                            if (statementMessage.statement.transactions[count - 1].action_type == StringDecoder.Decode("aŷɸ"))
                            {
                                BaseValue = (ParseDouble(statementMessage.statement.transactions[count - 1].balance_after) - ParseDouble(statementMessage.statement.transactions[count - 1].amount)).ToString(StringDecoder.Decode("")).Replace(StringDecoder.Decode("/"), StringDecoder.Decode("-"));
                            }
                            else if (statementMessage.statement.transactions[count - 1].action_type == StringDecoder.Decode("wŦɮͭ"))
                            {
                                BaseValue = (ParseDouble(statementMessage.statement.transactions[count - 1].balance_after) + ParseDouble(statementMessage.statement.transactions[count - 1].amount)).ToString(StringDecoder.Decode("")).Replace(StringDecoder.Decode("/"), StringDecoder.Decode("-"));
                            }
                            else if (statementMessage.statement.transactions[count - 1].action_type == StringDecoder.Decode(""))
                            {
                                BaseValue = ParseDouble(statementMessage.statement.transactions[count - 1].balance_after).ToString(StringDecoder.Decode("")).Replace(StringDecoder.Decode("/"), StringDecoder.Decode("-"));
                            }
                            else if (statementMessage.statement.transactions[count - 1].action_type == StringDecoder.Decode(""))
                            {
                                BaseValue = ParseDouble(statementMessage.statement.transactions[count - 1].balance_after).ToString(StringDecoder.Decode("")).Replace(StringDecoder.Decode("/"), StringDecoder.Decode("-"));
                            }
                        }
                        // Profit is computed against the `BaseValue` text just set, before it is
                        // reformatted below.
                        if (IsClientCryptoCurrency)
                        {
                            Invoke(new Action(delegate
                            {
                                ClientProfitBox.Text = (ParseDouble(ClientBalanceBox.Text) - ParseDouble(BaseValue)).ToString(StringDecoder.Decode(""));
                            }));
                        }
                        else
                        {
                            Invoke(new Action(delegate
                            {
                                ClientProfitBox.Text = (ParseDouble(ClientBalanceBox.Text) - ParseDouble(BaseValue)).ToString(StringDecoder.Decode("4ĭȲ̱"));
                            }));
                        }
                        // `BaseValue` is stored again with the account's format string, so it
                        // matches the balance box formatting.
                        if (IsClientCryptoCurrency)
                        {
                            BaseValue = ParseDouble(BaseValue).ToString(StringDecoder.Decode(""));
                        }
                        else
                        {
                            BaseValue = ParseDouble(BaseValue).ToString(StringDecoder.Decode("4ĭȲ̱"));
                        }
                        Invoke(new Action(delegate
                        {
                            Program.LogMessage(StringDecoder.Decode("") + BaseValue);
                        }));
                        // `HasClientStatementBalance` becomes true unless the base value parses to
                        // exactly -1.
                        if (ParseDouble(BaseValue) != -1.0)
                        {
                            HasClientStatementBalance = true;
                        }
                    }
                }
                catch (Exception ex9)
                {
                    Exception caught9 = ex9;
                    Invoke(new Action(delegate
                    {
                        Program.LogMessage(caught9.ToString());
                    }));
                }
            }
            // The final block runs only when the message contains both the recurring marker and
            // the second decoded value; otherwise the method returns here.
            if (!e.Message.Contains(StringDecoder.Decode("`Ŷɱͭѳ")) || !e.Message.Contains(StringDecoder.Decode("")))
            {
                return;
            }
            try
            {
                // The result is discarded, so this call only tests that the message deserializes
                // as a `BuyMessage`. On success a decoded notice is logged; on failure the
                // exception is logged.
                JsonConvert.DeserializeObject<BuyMessage>(e.Message);
                Invoke(new Action(delegate
                {
                    Program.LogMessage(StringDecoder.Decode(""));
                }));
            }
            catch (Exception ex10)
            {
                Exception caught10 = ex10;
                Invoke(new Action(delegate
                {
                    Program.LogMessage(caught10.ToString());
                }));
            }
        }
        catch (Exception ex11)
        {
            Exception caught11 = ex11;
            Invoke(new Action(delegate
            {
                Program.LogMessage(caught11.ToString());
            }));
        }
    }

    /// <summary>
    /// Builds a string of `length` characters drawn uniformly from `allowedChars`, using rejection
    /// sampling over random bytes. Any exception, including the argument checks below, is caught
    /// and turned into a null return, so callers must handle null rather than an exception.
    /// </summary>
    private string GenerateRandomString(int length, string allowedChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789")
    {
        try
        {
            if (length < 0)
            {
                throw new ArgumentOutOfRangeException(StringDecoder.Decode(""), StringDecoder.Decode(""));
            }
            if (string.IsNullOrEmpty(allowedChars))
            {
                throw new ArgumentException(StringDecoder.Decode(""));
            }
            // Duplicate characters are removed first, so a repeated character does not become more
            // likely. For example, "aab" gives two choices, each with equal odds.
            char[] chars = new HashSet<char>(allowedChars).ToArray();
            // Each character is chosen from a single random byte, so at most 256 distinct choices
            // can be indexed.
            if (256 < chars.Length)
            {
                throw new ArgumentException(string.Format(StringDecoder.Decode(""), 256));
            }
            using RNGCryptoServiceProvider random = new RNGCryptoServiceProvider();
            StringBuilder builder = new StringBuilder();
            // Bytes are taken 128 at a time, and the buffer is refilled until enough bytes have
            // been accepted. A length of 0 skips the loop and returns an empty string.
            byte[] buffer = new byte[128];
            while (builder.Length < length)
            {
                random.GetBytes(buffer);
                for (int i = 0; i < buffer.Length && builder.Length < length; i++)
                {
                    // Bytes at or above the largest multiple of the choice count are discarded so
                    // every character stays equally likely. For example, the default 62 characters
                    // give 256 % 62 = 8 and a limit of 248 = 4 × 62, so bytes 0–247 map four times
                    // onto each character and bytes 248–255 are dropped.
                    if (256 - 256 % chars.Length > buffer[i])
                    {
                        builder.Append(chars[buffer[i] % chars.Length]);
                    }
                }
            }
            return builder.ToString();
        }
        catch
        {
            return null;
        }
    }
}
