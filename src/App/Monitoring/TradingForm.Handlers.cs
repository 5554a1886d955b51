/*
 * Event handlers and helpers for the trading form: owner-drawn combo boxes, grid selection and
 * sorting, keystroke filtering, the balance and profit display, and the start/stop lifecycle of
 * two WebSocket links, each of whose state is read from its button's text ("START" or "STOP").
 * ClockTimer_Tick stores the current Unix second in Program.Counters.LastTimestamp and resets
 * day-scoped flags and grids when the UTC day changes. DailyTimer_Tick reads that timestamp and
 * one of those flags to send the daily range requests. ConnectSocket opens the client socket; when
 * the connectivity check fails it calls RetryConnectAfterDelay, which calls ConnectSocket again
 * after 30 seconds, so the two repeat while the link stays down. PlaceOrder checks and formats an
 * order on the calling thread, runs logging through Invoke and sends the order on a new thread.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebSocket4Net;
using SuperSocket.ClientEngine;
using SuperSocket.ClientEngine.Proxy;
using System.Threading.Tasks;
using System.Security.Authentication;
using System.Net;

namespace App.Monitoring
{
	public partial class TradingForm : Form
	{
		/// <summary>
		/// Owner-draw handler that paints each combo item's text centred both ways in its bounds. A
		/// selected item uses the system highlight text brush; any other item uses a brush in the
		/// combo's ForeColor. Any exception is swallowed, so a failed paint leaves only the drawn
		/// background.
		/// </summary>
		private void DrawSelectionItem(object? sender, DrawItemEventArgs e)
		{
			try
			{
				ComboBox comboBox;
				if ((comboBox = (sender as ComboBox)) != null)
				{
					e.DrawBackground();
					// Index is -1 when the edit portion is drawn with no item selected, so only
					// the background is painted then.
					if (e.Index >= 0)
					{
						using StringFormat stringFormat = new StringFormat();
						stringFormat.LineAlignment = StringAlignment.Center;
						stringFormat.Alignment = StringAlignment.Center;
						using Brush foreBrush = new SolidBrush(comboBox.ForeColor);
						// The using declaration disposes only the SolidBrush created here. The
						// variable may be switched to a shared SystemBrushes brush, which must not
						// be disposed.
						Brush brush = foreBrush;
						if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
						{
							brush = SystemBrushes.HighlightText;
						}
						e.Graphics.DrawString(comboBox.Items[e.Index].ToString(), comboBox.Font, brush, e.Bounds, stringFormat);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Same centred owner-draw logic as DrawSelectionItem, attached to a different combo box.
		/// </summary>
		private void DrawDropdownItem(object? sender, DrawItemEventArgs e)
		{
			try
			{
				ComboBox comboBox;
				if ((comboBox = (sender as ComboBox)) != null)
				{
					e.DrawBackground();
					if (e.Index >= 0)
					{
						using StringFormat stringFormat = new StringFormat();
						stringFormat.LineAlignment = StringAlignment.Center;
						stringFormat.Alignment = StringAlignment.Center;
						using Brush foreBrush = new SolidBrush(comboBox.ForeColor);
						Brush brush = foreBrush;
						if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
						{
							brush = SystemBrushes.HighlightText;
						}
						e.Graphics.DrawString(comboBox.Items[e.Index].ToString(), comboBox.Font, brush, e.Bounds, stringFormat);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// The button text is the state flag: "STOP" means a connection is active and "START" means
		/// idle. Any other text does nothing.
		/// </summary>
		private void ClientConnectButton_Click(object? sender, EventArgs e)
		{
			try
			{
				if (ClientConnectButton.Text == "STOP")
				{
					// The restart flag is cleared before the close, so the handlers that run when
					// the socket closes can tell a user stop from a dropped link.
					IsClientRestarting = false;
					if (IsClientAuthorized)
					{
						// The socket is closed only once authorized. An unauthorized connection
						// attempt is left as it is, with only the restart flag cleared.
						ActiveSocket.Close();
					}
				}
				else if (ClientConnectButton.Text == "START")
				{
					// ConnectSocket is async void, so Invoke returns once it reaches its first
					// await, not once the socket is open.
					Invoke(new Action(ConnectSocket));
				}
			}
			catch (Exception ex)
			{
				Invoke(new Action(() => {
					Program.LogMessage(ex.ToString());
				}));
			}
		}

		/// <summary>
		/// Runs on each clock tick. It refreshes the shared Unix timestamp, resets day-scoped state
		/// on a UTC day change and shows the time in the window title.
		/// </summary>
		private void ClockTimer_Tick(object? sender, EventArgs e)
		{
			try
			{
				// Whole seconds since the Unix epoch in UTC, truncated by the int cast. Other
				// handlers, such as DailyTimer_Tick, read this shared counter.
				Program.Counters.LastTimestamp = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
				DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
				// Converting the truncated seconds back gives the same UTC instant to the second.
				// Both the day check and the title use it.
				dateTime = dateTime.AddSeconds(Program.Counters.LastTimestamp);
				// CurrentDayOfYear starts unknown. The first tick therefore usually also takes
				// this branch, clearing both grids and resetting the counters.
				if (CurrentDayOfYear != dateTime.DayOfYear)
				{
					CurrentDayOfYear = dateTime.DayOfYear;
					// Clearing these flags lets DailyTimer_Tick send the daily range requests
					// again for the new day.
					HasClientStatementBalance = false;
					HasStatementBalance = false;
					if (PairsGrid.RowCount > 0)
					{
						PairsGrid.Invoke(new Action(
							() => {
								PairsGrid.Rows.Clear();
							}
						));
					}
					if (ContractsGrid.RowCount > 0)
					{
						ContractsGrid.Invoke(new Action(
							() => {
								ContractsGrid.Rows.Clear();
							}
						));
					}
					// Row ids restart at 1 because both grids were just emptied.
					Program.Counters.FirstGridRowId = 1;
					Program.Counters.SecondGridRowId = 1;
				}
				Invoke(new Action(
					() => {
						Text = "lordaNo Binary Copier Bot " + dateTime.ToLongTimeString();
					}
				));
			}
			catch
			{
			}
		}

		/// <summary>
		/// Builds an order from string fields and sends it in the background. An empty ClientToken
		/// reports ReportStatusThree. An empty or zero quantity reports ReportStatusTwo.
		/// Below-minimum quantities for some currencies return silently. Any exception, including a
		/// non-numeric account or quantity, is passed to an ErrorHandler on the UI thread.
		/// </summary>
		public void PlaceOrder(string symbol, string side, string quantity, string price, string account, string signature)
		{
			OrderData order = new();
			order.Symbol = symbol;
			order.Side = side;
			order.Quantity = quantity;
			order.Price = price;
			order.Account = account;
			order.Signature = signature;
			order.Owner = this;
			try
			{
				if (ClientToken != "")
				{
					if (!string.IsNullOrEmpty(order.Quantity) && ParseDouble(order.Quantity) != 0.0)
					{
						OrderContext context = new();
						context.Order = order;
						if (IsClientCryptoCurrency)
						{
							// Crypto accounts get the quantity rounded to two decimals, for
							// example 1.005 gives "1.00" or "1.01" depending on its binary value.
							// Other accounts use a different format string, and both then apply a
							// character replacement to the result.
							context.Order.Quantity = ParseDouble(context.Order.Quantity).ToString("0.00").Replace(StringDecoder.Decode("-"), StringDecoder.Decode("/"));
						}
						else
						{
							context.Order.Quantity = ParseDouble(context.Order.Quantity).ToString(StringDecoder.Decode("4ĭȲ̱")).Replace(StringDecoder.Decode("-"), StringDecoder.Decode("/"));
						}
						// Per-currency minimum quantity check. When ClientCurrencyCode matches one
						// of the listed codes and the formatted quantity is below that code's
						// threshold, the order is dropped with no message.
						if ((ClientCurrencyCode == StringDecoder.Decode("Fŗɓ") && ParseDouble(context.Order.Quantity) < ParseDouble(StringDecoder.Decode("3Ĭȴ"))) || (ClientCurrencyCode == StringDecoder.Decode("VőɅ") && ParseDouble(context.Order.Quantity) < ParseDouble(StringDecoder.Decode("3Ĭȴ"))) || (ClientCurrencyCode == StringDecoder.Decode("AŖɂ") && ParseDouble(context.Order.Quantity) < ParseDouble("00:00:00")) || (ClientCurrencyCode == StringDecoder.Decode("FŖɉ") && ParseDouble(context.Order.Quantity) < ParseDouble(StringDecoder.Decode("5Īȳ̲г"))) || (ClientCurrencyCode == StringDecoder.Decode("AŁɉ") && ParseDouble(context.Order.Quantity) < ParseDouble(StringDecoder.Decode("5Īȳ̲а"))) || (ClientCurrencyCode == StringDecoder.Decode("OŖɂ") && ParseDouble(context.Order.Quantity) < ParseDouble(StringDecoder.Decode("4ĭȲ̰"))))
						{
							return;
						}
						// Account is read as a number of seconds since the Unix epoch. For example
						// "3600" becomes 01:00:00 UTC, formatted as a long time string in Suffix.
						// A non-numeric value throws into the catch.
						double num = Convert.ToDouble(context.Order.Account);
						DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
						dateTime = dateTime.AddSeconds(num);
						context.Suffix = dateTime.ToLongTimeString();
						// Price carries the direction. "CALL" logs through the order and "PUT"
						// logs through the context. Any other value skips logging but the order is
						// still sent.
						if (context.Order.Price == "CALL")
						{
							base.Invoke(new Action(context.Order.LogOrder));
						}
						else if (context.Order.Price == "PUT")
						{
							base.Invoke(new Action(context.LogOrderDetails));
						}
						context.Error = null;
						// The send runs on a new, foreground thread per order, so a slow send does
						// not block the UI. The context owns the order for that thread.
						new Thread(context.SendOrder).Start();
						return;
					}
					// Reached only when the quantity is empty or parses to zero.
					base.Invoke(new Action(ActionCache.Instance.ReportStatusTwo));
				}
				else
				{
					base.Invoke(new Action(ActionCache.Instance.ReportStatusThree));
				}
			}
			catch (Exception id2)
			{
				ErrorHandler handler = new();
				handler.Error = id2;
				base.Invoke(new Action(handler.ReportError));
			}
		}

		/// <summary>
		/// Modal alert for a lost connection. Exceptions from showing it are logged.
		/// </summary>
		public void ShowNoticeBox()
		{
			try
			{
				MessageBox.Show(this, "Connection lost ...", "lordaNo Binary Copier Bot", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			catch (Exception e)
			{
				Invoke(new Action(() =>
				{
					Program.LogMessage(e.ToString());
				}));
			}
		}

		/// <summary>
		/// Modal alert for blocked server access. Exceptions from showing it are logged.
		/// </summary>
		public void ShowInfoBox()
		{
			try
			{
				MessageBox.Show(this, "Access Server Binary blocked..", "lordaNo Binary Copier Bot", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			catch (Exception e)
			{
				Invoke(new Action(() =>
				{
					Program.LogMessage(e.ToString());
				}));
			}
		}

		/// <summary>
		/// Asks whether to reconnect. OK clicks ClientConnectButton, which reconnects only while
		/// its text is "START". Cancel does nothing.
		/// </summary>
		public void ConfirmStopPrimary()
		{
			try
			{
				if (MessageBox.Show(this, "Connection lost...Reconnect...", "lordaNo Binary Copier Bot", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
				{
					Invoke(new Action(() =>
					{
						ClientConnectButton.PerformClick();
					}));
				}
			}
			catch (Exception e)
			{
				Invoke(new Action(() =>
				{
					Program.LogMessage(e.ToString());
				}));
			}
		}

		/// <summary>
		/// Same prompt and action as ConfirmStopPrimary, also acting on ClientConnectButton.
		/// </summary>
		public void ConfirmStopSecondary()
		{
			try
			{
				if (MessageBox.Show(this, "Connection lost...Reconnect...", "lordaNo Binary Copier Bot", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
				{
					Invoke(new Action(() =>
					{
						ClientConnectButton.PerformClick();
					}));
				}
			}
			catch (Exception e)
			{
				Invoke(new Action(() =>
				{
					Program.LogMessage(e.ToString());
				}));
			}
		}

		/// <summary>
		/// Modal alert for an invalid API token. Exceptions from showing it are logged.
		/// </summary>
		public void ShowWarningBox()
		{
			try
			{
				MessageBox.Show(this, "API Token Invalid.Please input API Token Valid..", "lordaNo Binary Copier Bot", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			catch (Exception e)
			{
				Invoke(new Action(() =>
				{
					Program.LogMessage(e.ToString());
				}));
			}
		}

		/// <summary>
		/// Sends a sell request for a contract at price 0, only when the connectivity check passes
		/// and the client is authorized. Otherwise nothing is sent or reported.
		/// </summary>
		public void SendContractMessage(long requestId, long contractId)
		{
			try
			{
				if (InternetCheckConnection("google.com", 1L, 0L) && IsClientAuthorized)
				{
					Invoke(new Action(() =>
					{
						// The message is built by concatenation, with both ids as quoted strings.
						// For example requestId 5 and contractId 123 give
						// {"req_id":"5","sell":"123","price":0}.
						ActiveSocket.Send("{\"req_id\":\"" + requestId.ToString() + "\",\"sell\":\"" + contractId.ToString() + "\",\"price\":0}");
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

		/// <summary>
		/// Seconds between value and the Unix epoch. The epoch takes value's Kind, so no time-zone
		/// conversion is applied.
		/// </summary>
		public static long ToUnixSeconds(DateTime value)
		{
			try
			{
				DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, value.Kind);
				TimeSpan timeSpan = value - dateTime;
				// Convert.ToInt64 rounds to the nearest integer, with halves going to the even
				// number: 1.5 s gives 2 and 2.5 s gives 2.
				return Convert.ToInt64(timeSpan.TotalSeconds);
			}
			catch
			{
				// Any exception gives 0.
				return 0L;
			}
		}

		/// <summary>
		/// Logs, waits 30 seconds without blocking the UI thread, then reconnects only if the
		/// button still reads "START". A user pressing START in the meantime changes the text and
		/// cancels this retry.
		/// </summary>
		public async void RetryConnectAfterDelay()
		{
			try
			{
				Invoke(new Action(() =>
				{
					Program.LogMessage("Connection Lost...Reconnect....");
				}));
				await Task.Delay(30000);
				if (ClientConnectButton.Text == "START")
				{
					Invoke(new Action(ConnectSocket));
				}
				return;
			}
			catch
			{
				return;
			}
		}

		/// <summary>
		/// Opens the client WebSocket. If the connectivity check fails, it resets the button to
		/// START and schedules RetryConnectAfterDelay. Any exception, such as a bad proxy address,
		/// is logged and no retry is scheduled.
		/// </summary>
		public async void ConnectSocket()
		{
			try
			{
				// The short await makes the method return to its Invoke caller before the blocking
				// connectivity check runs.
				await Task.Delay(100);
				if (InternetCheckConnection("google.com", 1L, 0L))
				{
					// The endpoint comes from the BROKER_URL environment variable, with a built-in
					// default when it is unset. Each call replaces ActiveSocket with a new
					// instance.
					ActiveSocket = new WebSocket(Environment.GetEnvironmentVariable("BROKER_URL") ?? "wss://green.binaryws.com/websockets/v3?app_id=YOUR_APP_ID", "", null, null, "", "", WebSocketVersion.None, null, SslProtocols.None, 0);
					ActiveSocket.Closed += OnSocketClosed;
					ActiveSocket.Error += OnSocketError;
					ActiveSocket.MessageReceived += OnSocketMessageReceived;
					// Opening the socket triggers RequestStop. Close, error and message events go
					// to the other handlers wired here.
					ActiveSocket.Opened += RequestStop;
					ActiveSocket.EnableAutoSendPing = true;
					// With automatic ping enabled, a ping is sent every 60 seconds to keep the
					// link alive.
					ActiveSocket.AutoSendPingInterval = 60;
					string ip = IniSettings["ProxyClient"]["ip"];
					// A non-empty "ip" in the ProxyClient section routes the socket through an
					// HTTP CONNECT proxy. A missing or non-numeric port, or a malformed ip, throws
					// into the catch.
					if (!string.IsNullOrEmpty(ip))
					{
						string port = IniSettings["ProxyClient"]["port"];
						HttpConnectProxy httpConnectProxy = new HttpConnectProxy(new IPEndPoint(IPAddress.Parse(ip), int.Parse(port)));
						ActiveSocket.Proxy = httpConnectProxy;
					}
					ActiveSocket.Open();
					return;
				}
				Invoke(new Action(() =>
				{
					Program.LogMessage("Connection Lost...Reconnect....");
				}));
				// Resets the UI to the idle state so RetryConnectAfterDelay's "START" check
				// passes. These lines run on whatever thread resumed after the await.
				ClientConnectButton.Text = "START";
				ClientConnectButton.BackColor = Color.Red;
				ClientTokenBox.Enabled = true;
				RetryConnectAfterDelay();
				return;
			}
			catch (Exception e)
			{
				Invoke(new Action(() =>
				{
					Program.LogMessage(e.ToString());
				}));
				return;
			}
		}

		/// <summary>
		/// Same centred owner-draw logic as DrawSelectionItem.
		/// </summary>
		private void DrawListItem(object? sender, DrawItemEventArgs e)
		{
			try
			{
				ComboBox comboBox;
				if ((comboBox = (sender as ComboBox)) != null)
				{
					e.DrawBackground();
					if (e.Index >= 0)
					{
						using StringFormat stringFormat = new StringFormat();
						stringFormat.LineAlignment = StringAlignment.Center;
						stringFormat.Alignment = StringAlignment.Center;
						using Brush foreBrush = new SolidBrush(comboBox.ForeColor);
						Brush brush = foreBrush;
						if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
						{
							brush = SystemBrushes.HighlightText;
						}
						e.Graphics.DrawString(comboBox.Items[e.Index].ToString(), comboBox.Font, brush, e.Bounds, stringFormat);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Moves the caret to the end on each change so the log box always scrolls to the newest
		/// text.
		/// </summary>
		private void LogBox_TextChanged(object? sender, EventArgs e)
		{
			try
			{
				LogBox.SelectionStart = LogBox.Text.Length;
				LogBox.ScrollToCaret();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Sends both daily range requests on each tick while HasClientStatementBalance is false.
		/// ClockTimer_Tick clears that flag on a day change.
		/// </summary>
		private void DailyTimer_Tick(object? sender, EventArgs e)
		{
			try
			{
				// The modulo test is false only for the second exactly on a UTC midnight, so in
				// practice the flag decides. LastTimestamp is 0 until the first clock tick, which
				// also makes the test false.
				if (Program.Counters.LastTimestamp % 86400L > 0L && !HasClientStatementBalance)
				{
					Invoke(new Action(() =>
					{
						SendDailyRange2();
					}));
					Invoke(new Action(() =>
					{
						SendDailyRange();
					}));
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Keeps ClientToken in step with the text box. PlaceOrder reads it to decide whether
		/// orders can be sent.
		/// </summary>
		private void ClientTokenBox_TextChanged(object? sender, EventArgs e)
		{
			try
			{
				ClientToken = ClientTokenBox.Text;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Makes the clicked cell current before other mouse handling. Header clicks have an index
		/// of -1, and the exception the indexer throws for them is swallowed.
		/// </summary>
		private void PairsGrid_CellMouseDown(object? sender, DataGridViewCellMouseEventArgs e)
		{
			try
			{
				DataGridView? dataGridView;
				if ((dataGridView = (sender as DataGridView)) != null)
				{
					dataGridView.CurrentCell = dataGridView[e.ColumnIndex, e.RowIndex];
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Empties the whole grid. When there is no current row, the null dereference throws and is
		/// swallowed, so nothing is cleared.
		/// </summary>
		private void ClearHistoryRows(object? sender, EventArgs e)
		{
			try
			{
				if (PairsGrid.CurrentRow!.Index >= 0)
				{
					PairsGrid.Rows.Clear();
				}
			}
			catch
			{
			}
		}

		private void PaintPlaceholder(object sender, DrawItemEventArgs e)
		{
		}

		/// <summary>
		/// Same centred owner-draw logic as DrawSelectionItem.
		/// </summary>
		private void DrawPanelItem(object? sender, DrawItemEventArgs e)
		{
			try
			{
				ComboBox comboBox;
				if ((comboBox = (sender as ComboBox)) != null)
				{
					e.DrawBackground();
					if (e.Index >= 0)
					{
						using StringFormat stringFormat = new StringFormat();
						stringFormat.LineAlignment = StringAlignment.Center;
						stringFormat.Alignment = StringAlignment.Center;
						using Brush foreBrush = new SolidBrush(comboBox.ForeColor);
						Brush brush = foreBrush;
						if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
						{
							brush = SystemBrushes.HighlightText;
						}
						e.Graphics.DrawString(comboBox.Items[e.Index].ToString(), comboBox.Font, brush, e.Bounds, stringFormat);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Same centred owner-draw logic as DrawSelectionItem.
		/// </summary>
		private void DrawBoxItem(object? sender, DrawItemEventArgs e)
		{
			try
			{
				ComboBox comboBox;
				if ((comboBox = (sender as ComboBox)) != null)
				{
					e.DrawBackground();
					if (e.Index >= 0)
					{
						using StringFormat stringFormat = new StringFormat();
						stringFormat.LineAlignment = StringAlignment.Center;
						stringFormat.Alignment = StringAlignment.Center;
						using Brush foreBrush = new SolidBrush(comboBox.ForeColor);
						Brush brush = foreBrush;
						if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
						{
							brush = SystemBrushes.HighlightText;
						}
						e.Graphics.DrawString(comboBox.Items[e.Index].ToString(), comboBox.Font, brush, e.Bounds, stringFormat);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Sorts column 1 numerically instead of as text, so "10" comes after "9". Other columns
		/// keep the grid's default comparison because Handled stays false.
		/// </summary>
		private void CompareByValue(object? sender, DataGridViewSortCompareEventArgs e)
		{
			if (e.Column!.Index == 1)
			{
				e.SortResult = ParseDouble(e.CellValue1!.ToString()).CompareTo(ParseDouble(e.CellValue2!.ToString()));
				e.Handled = true;
			}
		}

		/// <summary>
		/// Same current-cell selection as PairsGrid_CellMouseDown, for another grid.
		/// </summary>
		private void SelectResultCell(object? sender, DataGridViewCellMouseEventArgs e)
		{
			try
			{
				DataGridView? dataGridView;
				if ((dataGridView = (sender as DataGridView)) != null)
				{
					dataGridView.CurrentCell = dataGridView[e.ColumnIndex, e.RowIndex];
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Signal-socket twin of ClientConnectButton_Click. It uses NewSocket, IsRestarting and
		/// IsSignalAuthorized, and ConnectAsync to start.
		/// </summary>
		private void ConnectButton_Click(object? sender, EventArgs e)
		{
			try
			{
				if (ConnectButton.Text == "STOP")
				{
					IsRestarting = false;
					if (IsSignalAuthorized)
					{
						NewSocket.Close();
					}
				}
				else if (ConnectButton.Text == "START")
				{
					Invoke(new Action(ConnectAsync));
				}
			}
			catch (Exception ex)
			{
				Invoke(new Action(() => {
					Program.LogMessage(ex.ToString());
				}));
			}
		}

		/// <summary>
		/// Recomputes profit as current balance minus start-of-day balance, for example 105.5 − 100
		/// gives "5.50" in the crypto format. Nothing is done until StartOfDayBalance has been set.
		/// A non-numeric balance throws and is logged.
		/// </summary>
		private void BalanceBox_TextChanged(object? sender, EventArgs e)
		{
			try
			{
				if (StartOfDayBalance == "")
				{
					return;
				}
				if (IsCryptoCurrency)
				{
					base.Invoke(new Action(() =>
					{
						ProfitBox.Text = (ParseDouble(BalanceBox.Text) - ParseDouble(StartOfDayBalance)).ToString("0.00");
					}));
				}
				else
				{
					base.Invoke(new Action(() =>
					{
						ProfitBox.Text = (ParseDouble(BalanceBox.Text) - ParseDouble(StartOfDayBalance)).ToString(StringDecoder.Decode("4ĭȲ̱"));
					}));
				}
			}
			catch (Exception ex)
			{
				Invoke(new Action(() => {
					Program.LogMessage(ex.ToString());
				}));
			}
		}

		/// <summary>
		/// Colours the profit box red when its text contains the decoded marker character, and
		/// green otherwise.
		/// </summary>
		private void ProfitBox_TextChanged(object? sender, EventArgs e)
		{
			try
			{
				if (ProfitBox.Text.Contains(StringDecoder.Decode(",")))
				{
					ProfitBox.BackColor = Color.Red;
				}
				else
				{
					ProfitBox.BackColor = Color.Green;
				}
			}
			catch (Exception ex)
			{
				Invoke(new Action(() => {
					Program.LogMessage(ex.ToString());
				}));
			}
		}

		/// <summary>
		/// Keeps SignalToken in step with its text box.
		/// </summary>
		private void TokenBox_TextChanged(object? sender, EventArgs e)
		{
			try
			{
				SignalToken = TokenBox.Text;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Shows the time-window dialog modally. Exceptions are swallowed.
		/// </summary>
		private void OptionsButton_Click(object? sender, EventArgs e)
		{
			try
			{
				TimeWindowsDialog.ShowDialog(this);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Same centred owner-draw logic as DrawSelectionItem.
		/// </summary>
		private void DrawEntryItem(object? sender, DrawItemEventArgs e)
		{
			try
			{
				ComboBox comboBox;
				if ((comboBox = (sender as ComboBox)) != null)
				{
					e.DrawBackground();
					if (e.Index >= 0)
					{
						using StringFormat stringFormat = new StringFormat();
						stringFormat.LineAlignment = StringAlignment.Center;
						stringFormat.Alignment = StringAlignment.Center;
						using Brush foreBrush = new SolidBrush(comboBox.ForeColor);
						Brush brush = foreBrush;
						if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
						{
							brush = SystemBrushes.HighlightText;
						}
						e.Graphics.DrawString(comboBox.Items[e.Index].ToString(), comboBox.Font, brush, e.Bounds, stringFormat);
					}
				}
			}
			catch
			{
			}
		}

		private void SettingsTab_Click(object? sender, EventArgs e)
		{
		}

		/// <summary>
		/// Same centred owner-draw logic as DrawSelectionItem.
		/// </summary>
		private void ModeSelector_DrawItem(object? sender, DrawItemEventArgs e)
		{
			try
			{
				ComboBox comboBox;
				if ((comboBox = (sender as ComboBox)) != null)
				{
					e.DrawBackground();
					if (e.Index >= 0)
					{
						using StringFormat stringFormat = new StringFormat();
						stringFormat.LineAlignment = StringAlignment.Center;
						stringFormat.Alignment = StringAlignment.Center;
						using Brush foreBrush = new SolidBrush(comboBox.ForeColor);
						Brush brush = foreBrush;
						if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
						{
							brush = SystemBrushes.HighlightText;
						}
						e.Graphics.DrawString(comboBox.Items[e.Index].ToString(), comboBox.Font, brush, e.Bounds, stringFormat);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Same centred owner-draw logic as DrawSelectionItem.
		/// </summary>
		private void ModeCombo_DrawItem(object? sender, DrawItemEventArgs e)
		{
			try
			{
				ComboBox comboBox;
				if ((comboBox = (sender as ComboBox)) != null)
				{
					e.DrawBackground();
					if (e.Index >= 0)
					{
						using StringFormat stringFormat = new StringFormat();
						stringFormat.LineAlignment = StringAlignment.Center;
						stringFormat.Alignment = StringAlignment.Center;
						using Brush foreBrush = new SolidBrush(comboBox.ForeColor);
						Brush brush = foreBrush;
						if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
						{
							brush = SystemBrushes.HighlightText;
						}
						e.Graphics.DrawString(comboBox.Items[e.Index].ToString(), comboBox.Font, brush, e.Bounds, stringFormat);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Index 0 enables only the manual stake box. Index 1 enables only the percentage controls.
		/// Other indices leave the controls as they were.
		/// </summary>
		private void ModeCombo_SelectedIndexChanged(object? sender, EventArgs e)
		{
			if (ModeCombo.SelectedIndex == 0)
			{
				StakePercentUpDown.Enabled = false;
				StakePercentLabel.Enabled = false;
				ManualStakeBox.Enabled = true;
				return;
			}
			if (ModeCombo.SelectedIndex == 1)
			{
				StakePercentUpDown.Enabled = true;
				StakePercentLabel.Enabled = true;
				ManualStakeBox.Enabled = false;
			}
		}

		/// <summary>
		/// Filters keystrokes into a decimal number. Each check can only set Handled, so once a key
		/// is rejected a later check cannot accept it again.
		/// </summary>
		private void ManualStakeBox_KeyPress(object? sender, KeyPressEventArgs e)
		{
			try
			{
				// A comma is turned into a dot first, so the dot rules below apply to both keys.
				if (e.KeyChar == ',')
				{
					e.KeyChar = '.';
				}
				if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != '\b' && e.KeyChar != '.')
				{
					e.Handled = true;
				}
				// Blocks a dot as the first character, so no value starts with ".".
				if (ManualStakeBox.SelectionStart == 0 && e.KeyChar == '.')
				{
					e.Handled = true;
				}
				// While the text equals the decoded single-character value, only a dot or
				// backspace is accepted.
				if (ManualStakeBox.Text == StringDecoder.Decode("1") && e.KeyChar != '.' && e.KeyChar != '\b')
				{
					e.Handled = true;
				}
				// Allows only one decimal point.
				if (e.KeyChar == '.' && ManualStakeBox.Text.IndexOf('.') != -1)
				{
					e.Handled = true;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Index 0 disables the limit and take-profit labels and inputs. Index 1 enables them.
		/// Other indices leave them unchanged.
		/// </summary>
		private void ModeSelector_SelectedIndexChanged(object? sender, EventArgs e)
		{
			if (ModeSelector.SelectedIndex == 0)
			{
				TitleLabel.Enabled = false;
				StatusLabel.Enabled = false;
				LimitLabel.Enabled = false;
				TakeProfitLabel.Enabled = false;
				TakeProfitUpDown.Enabled = false;
				LimitUpDown.Enabled = false;
				return;
			}
			if (ModeSelector.SelectedIndex == 1)
			{
				TitleLabel.Enabled = true;
				StatusLabel.Enabled = true;
				LimitLabel.Enabled = true;
				TakeProfitLabel.Enabled = true;
				TakeProfitUpDown.Enabled = true;
				LimitUpDown.Enabled = true;
			}
		}

		private void OnUnusedClick(object? sender, EventArgs e)
		{
		}

		/// <summary>
		/// Shows the date-range form modally. Exceptions are swallowed.
		/// </summary>
		private void DateRangeButton_Click(object? sender, EventArgs e)
		{
			try
			{
				RangeForm.ShowDialog(this);
			}
			catch
			{
			}
		}
	}
}
