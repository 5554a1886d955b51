/*
 * Manages two broker WebSocket links, the signal socket NewSocket and the client socket
 * ActiveSocket, along with a TCP reachability probe, statement requests for the current UTC day
 * and running trade statistics. ConnectAsync probes reachability, builds NewSocket, wires its
 * handlers and opens it. HandleOpened sets IsRestarting and sends the authorize request.
 * HandleSocketClosed then either resets the signal controls or calls ConnectAsync again.
 * OnSocketClosed does the same for ActiveSocket using IsClientRestarting and ConnectSocket, and
 * most handlers log through Invoke onto the UI thread.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Threading.Tasks;
using System.Windows.Forms;
using SuperSocket.ClientEngine;
using SuperSocket.ClientEngine.Proxy;
using WebSocket4Net;

namespace App.Monitoring
{
	public partial class TradingForm : Form
	{
		public async void ConnectAsync()
		{
			try
			{
				// ConnectAsync is async void, so callers cannot await it and any exception must be
				// caught here.
				await Task.Delay(100);
				// When BROKER_URL is set, the probe ignores this URL and tests the broker host
				// instead.
				if (InternetCheckConnection("http://www.google.com", 1L, 0L))
				{
					NewSocket = new WebSocket(Environment.GetEnvironmentVariable("BROKER_URL") ?? "wss://green.binaryws.com/websockets/v3?app_id=YOUR_APP_ID", "", null, null, "", "", WebSocketVersion.None, null, SslProtocols.None, 0);
					// All handlers are attached before Open so that an early Opened or Closed
					// event is not missed.
					NewSocket.Closed += HandleSocketClosed;
					NewSocket.Error += HandleSocketError;
					NewSocket.MessageReceived += OnMessageReceived;
					NewSocket.Opened += HandleOpened;
					NewSocket.EnableAutoSendPing = true;
					NewSocket.AutoSendPingInterval = 60;
					// A proxy is used only when the ip setting is non-empty; an unparsable ip or
					// port throws into the catch below, so the socket is never opened.
					string key = IniSettings["ProxySignal"]["ip"];
					if (!string.IsNullOrEmpty(key))
					{
						string port = IniSettings["ProxySignal"]["port"];
						HttpConnectProxy proxy = new HttpConnectProxy(new IPEndPoint(IPAddress.Parse(key), int.Parse(port)));
						NewSocket.Proxy = proxy;
					}
					NewSocket.Open();
				}
				else
				{
					Invoke(new Action(delegate
					{
						Program.LogMessage(StringDecoder.Decode("կɟ߇ލ߷ڤݠ്ۖ ԒլՕޱࣜૄక ܨĉӅদૐૅବ ܸӳڢȄجஞష"));
					}));
					ConnectButton.Text = "START";
					ConnectButton.BackColor = Color.Red;
					TokenBox.Enabled = true;
					// Without a reachable host the controls return to their stopped state and a
					// reconnect is scheduled.
					ScheduleReconnect();
				}
			}
			catch (Exception ex)
			{
				Exception e = ex;
				Invoke(new Action(delegate
				{
					Program.LogMessage(e.ToString());
				}));
			}
		}

		// Managed stand-in for WinINet's InternetCheckConnection, which Mono lacks: true when a TCP
		// connection to the URL's host and port opens within a few seconds.
		public static bool InternetCheckConnection(string url, long flags, long reserved)
		{
			try
			{
				url = Environment.GetEnvironmentVariable("BROKER_URL") ?? url;
				Uri uri = new Uri(url.Contains("://") ? url : "http://" + url);
				int port = uri.Port > 0 ? uri.Port : (uri.Scheme == "wss" ? 443 : 80);
				using TcpClient client = new TcpClient();
				// Wait returns false after 3000 ms and the pending connect is abandoned when the
				// client is disposed; DNS or refused-connection failures surface as exceptions and
				// fall into the catch.
				return client.ConnectAsync(uri.Host, port).Wait(3000) && client.Connected;
			}
			catch
			{
				return false;
			}
		}

		private static double ParseDouble(string text)
		{
			try
			{
				// Surrounding parentheses are stripped, not treated as a sign, so "(12.5)" parses
				// as 12.5.
				text = text.Trim('(', ')', ' ');
				double result = 0.0;
				NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
				if (double.TryParse(text, NumberStyles.Float, numberFormatInfo, out result))
				{
					return result;
				}
				// If the first parse fails, the decimal separator is swapped and the text is
				// parsed once more.
				if (numberFormatInfo.NumberDecimalSeparator == StringDecoder.Decode("-"))
				{
					numberFormatInfo.NumberDecimalSeparator = StringDecoder.Decode("/");
				}
				else if (numberFormatInfo.NumberDecimalSeparator == StringDecoder.Decode("/"))
				{
					numberFormatInfo.NumberDecimalSeparator = StringDecoder.Decode("-");
				}
				if (!double.TryParse(text, NumberStyles.Float, numberFormatInfo, out result))
				{
					// The result is -1.0 when both attempts fail and 0.0 when an exception occurs,
					// such as Trim on null text.
					return -1.0;
				}
				return result;
			}
			catch (Exception x)
			{
				Program.LogMessage(x.ToString());
				return 0.0;
			}
		}

		public void UpdateStats(double profit, int won, int lost)
		{
			try
			{
				// Each counter is added before its label is written, so an exception in one label
				// write leaves the later counters unchanged, because the catch swallows it.
				StatsProfit += profit;
				Program.MainForm.RangeForm.ProfitValue.Text = StatsProfit.ToString("C2");
				StatsTradeCount = StatsTradeCount + won + lost;
				Program.MainForm.RangeForm.TradesValue.Text = StatsTradeCount.ToString(StringDecoder.Decode("1"));
				StatsWonCount += won;
				Program.MainForm.RangeForm.WonValue.Text = StatsWonCount.ToString(StringDecoder.Decode("1"));
				StatsLostCount += lost;
				Program.MainForm.RangeForm.LostValue.Text = StatsLostCount.ToString(StringDecoder.Decode("1"));
				if (StatsTradeCount != 0)
				{
					// Integer division truncates the percentage: 7 won of 9 trades gives 77. With
					// zero trades, the previous percentage is kept.
					StatsWinPercent = StatsWonCount * 100 / StatsTradeCount;
				}
				Program.MainForm.RangeForm.WinPercentValue.Text = StatsWinPercent.ToString(StringDecoder.Decode("1"));
			}
			catch
			{
			}
		}

		private void SendDailyRange2()
		{
			int start;
			int end;
			try
			{
				int num = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
				// Flooring to a multiple of 86400 gives midnight UTC. For example, 1700000000
				// becomes 1699920000, with end at 1700006400.
				start = num / 86400 * 86400;
				end = start + 86400;
				// The probe can block the calling thread for up to three seconds before the send
				// is marshalled to the UI thread.
				if (InternetCheckConnection("http://www.google.com", 1L, 0L) && IsClientAuthorized)
				{
					Invoke(new Action(delegate
					{
						ActiveSocket.Send("{\"statement\": 1, \"date_from\": " + start + ", \"date_to\": " + end + ", \"req_id\": 0, \"passthrough\": {\"account_statement\": 1}}");
					}));
				}
			}
			catch (Exception ex)
			{
				Exception e = ex;
				Program.LogMessage(e.ToString());
			}
		}

		private void SendDailyRange()
		{
			int start;
			int end;
			try
			{
				int num = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
				start = num / 86400 * 86400;
				end = start + 86400;
				// Same request as SendDailyRange2, but sent on NewSocket and gated by
				// IsSignalAuthorized.
				if (InternetCheckConnection("http://www.google.com", 1L, 0L) && IsSignalAuthorized)
				{
					Invoke(new Action(delegate
					{
						NewSocket.Send("{\"statement\": 1, \"date_from\": " + start + ", \"date_to\": " + end + ", \"req_id\": 0, \"passthrough\": {\"account_statement\": 1}}");
					}));
				}
			}
			catch (Exception ex)
			{
				Exception e = ex;
				Program.LogMessage(e.ToString());
			}
		}

		public void SendStatus(long end, long start)
		{
			try
			{
				if (InternetCheckConnection("http://www.google.com", 1L, 0L) && IsClientAuthorized)
				{
					// Note the argument order: end comes before start, and start is stored in
					// Start2.
					RangeSender sender = new();
					sender.Owner = this;
					sender.Start2 = start;
					sender.End = end;
					Invoke(new Action(sender.SendRange));
				}
			}
			catch (Exception ex)
			{
				Exception e = ex;
				Program.LogMessage(e.ToString());
			}
		}

		private void HandleOpened(object sender, EventArgs e)
		{
			try
			{
				// Setting IsRestarting here makes every later close of NewSocket reconnect instead
				// of resetting the controls.
				IsRestarting = true;
				Invoke(new Action(delegate
				{
					Program.LogMessage("Disconnected");
				}));
				Invoke(new Action(SendNewAuthorize));
			}
			catch (Exception ex)
			{
				Exception e2 = ex;
				Invoke(new Action(delegate
				{
					Program.LogMessage(e2.ToString());
				}));
			}
		}

		private void HandleSocketError(object sender, ErrorEventArgs e)
		{
			try
			{
				Invoke(new Action(delegate
				{
					// Errors are only logged; reconnection is left to the Closed handler.
					Program.LogMessage(e.Exception.Message);
				}));
			}
			catch
			{
			}
		}

		private void HandleSocketClosed(object sender, EventArgs e)
		{
			try
			{
				NewSocket.Dispose();
				// Authorization is cleared before the reconnect so that SendDailyRange skips
				// sending on a socket that has not been re-authorized.
				IsSignalAuthorized = false;
				Invoke(new Action(delegate
				{
					Program.LogMessage("Disconnected");
				}));
				if (!IsRestarting)
				{
					ConnectButton.Text = "START";
					ConnectButton.BackColor = Color.Red;
					TokenBox.Enabled = true;
				}
				else
				{
					Invoke(new Action(delegate
					{
						ConnectAsync();
					}));
				}
			}
			catch (Exception ex)
			{
				Exception e2 = ex;
				Invoke(new Action(delegate
				{
					Program.LogMessage(e2.ToString());
				}));
			}
		}

		private void RequestStop(object sender, EventArgs e)
		{
			try
			{
				// IsClientRestarting makes OnSocketClosed call ConnectSocket rather than reset the
				// client controls.
				IsClientRestarting = true;
				Invoke(new Action(delegate
				{
					Program.LogMessage("Disconnected");
				}));
				Invoke(new Action(delegate
				{
					SendActiveAuthorize();
				}));
			}
			catch (Exception ex)
			{
				Exception e2 = ex;
				Invoke(new Action(delegate
				{
					Program.LogMessage(e2.ToString());
				}));
			}
		}

		private void OnSocketError(object sender, ErrorEventArgs e)
		{
			try
			{
				Invoke(new Action(delegate
				{
					Program.LogMessage(e.Exception.Message);
				}));
			}
			catch
			{
			}
		}

		private void OnSocketClosed(object sender, EventArgs e)
		{
			try
			{
				ActiveSocket.Dispose();
				// Mirrors HandleSocketClosed for ActiveSocket, clearing IsClientAuthorized so that
				// SendDailyRange2 and SendStatus stop sending until re-authorization.
				IsClientAuthorized = false;
				Invoke(new Action(delegate
				{
					Program.LogMessage("Disconnected");
				}));
				if (!IsClientRestarting)
				{
					ClientConnectButton.Text = "START";
					ClientConnectButton.BackColor = Color.Red;
					ClientTokenBox.Enabled = true;
				}
				else
				{
					Invoke(new Action(delegate
					{
						ConnectSocket();
					}));
				}
			}
			catch (Exception ex)
			{
				Exception e2 = ex;
				Invoke(new Action(delegate
				{
					Program.LogMessage(e2.ToString());
				}));
			}
		}
	}
}
