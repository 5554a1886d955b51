/*
 * Nested helper classes for the trading form, each holding the values one form operation needs:
 * exception text to log, a trade or order's fields, a grid row index, a balance reply or a
 * timestamp. Their methods write into the form's PairsGrid, ClientBalanceBox or title, log through
 * Program.LogMessage, or send text over the form's ActiveSocket. The owner references and data
 * fields must be filled in before any method runs, because every method reads them without checks.
 * Methods that touch controls directly must run on the UI thread; the others use Owner.Invoke to
 * get there.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Windows.Forms;
using IniParser;
using IniParser.Model;
using IniParser.Parser;
using Newtonsoft.Json;
using WebSocket4Net;
namespace App.Monitoring{
    public partial class TradingForm : System.Windows.Forms.Form{
		private sealed partial class ExceptionReporterAlpha
		{
			public Exception CaughtException;

			/// <summary>
			/// Calls ToString on CaughtException, so the field must be assigned first; if it is
			/// still null, this throws NullReferenceException instead of logging. The reporter
			/// classes below follow the same pattern, and some of them add a decoded prefix.
			/// </summary>
			internal void LogException()
			{
				Program.LogMessage(CaughtException.ToString());
			}
		}

		/// <summary>
		/// Holds one trade's message plus the texts shown for it. Owner must be set before either
		/// status method runs, and Transaction must be set before LogTrade runs.
		/// </summary>
		private sealed class TradeDisplayState
		{
			public TransactionMessage Transaction;

			public string Note;

			public string StatusText;

			public string RowValue;

			public TradingForm Owner;

			internal void LogTrade()
			{
				// Joins the symbol, Note and amount with decoded separators. String concatenation
				// treats a null Note as empty, so the line is still logged.
				Program.LogMessage(StringDecoder.Decode("") + Transaction.transaction.symbol + StringDecoder.Decode("!") + Note + StringDecoder.Decode("!") + Transaction.transaction.amount);
			}

			internal void ShowStatusInvoked()
			{
				// Control.Invoke runs the assignment on the form's UI thread and blocks the caller
				// until it finishes, so this variant is the one to call from socket or worker
				// threads.
				Owner.Invoke(new Action(delegate()
				{
                    Owner.ClientBalanceBox.Text = StatusText;
				}));
			}

			internal void ShowStatus()
			{
				// Sets the control directly, so the caller must already be on the UI thread; from
				// another thread, Windows Forms can throw InvalidOperationException when
				// cross-thread checks are on.
				Owner.ClientBalanceBox.Text = StatusText;
			}
		}

		/// <summary>
		/// Updates column 7 of one PairsGrid row, reaching the grid through the shared
		/// TradeDisplayState's Owner. RowIndex must be a valid row, or the indexer throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private sealed class GridRowStatusUpdater
		{
			public int RowIndex;

			public TradeDisplayState TradeState;

			internal void SetRowValue()
			{
				TradeState.Owner.PairsGrid[7, RowIndex].Value = TradeState.RowValue;
			}

			internal void MarkRowRed()
			{
				// The red and green markers both overwrite the same cell style, so whichever runs
				// last decides the colour.
				TradeState.Owner.PairsGrid[7, RowIndex].Style.BackColor = Color.Red;
			}

			internal void MarkRowGreen()
			{
				TradeState.Owner.PairsGrid[7, RowIndex].Style.BackColor = Color.Green;
			}
		}

		private sealed class ExceptionReporterBeta
		{
			public Exception CaughtException;

			internal void LogException()
			{
				Program.LogMessage(CaughtException.ToString());
			}
		}

		/// <summary>
		/// Carries a row's amount and prices as strings; they are parsed only when TradeRowWriter
		/// computes a difference.
		/// </summary>
		private sealed class TradeRowData
		{
			public string Amount;

			public string OpenPrice;

			public string ClosePrice;

			public TradingForm Owner;
		}

		/// <summary>
		/// Fills PairsGrid row RowIndex: column 7 gets the amount, 8 the price difference, 9 the
		/// close price and 10 the open price. Each method writes one cell and can be called on its
		/// own.
		/// </summary>
		private sealed class TradeRowWriter
		{
			public int RowIndex;

			public TradeRowData Data;

			internal void WriteAmount()
			{
				Data.Owner.PairsGrid[7, RowIndex].Value = Data.Amount;
			}

			internal void WriteDifference()
			{
				// Removes every occurrence of the decoded separator from both prices, parses them
				// as Int32 and stores open minus close. For example, prices that strip to 1250 and
				// 1200 give "50". Text that does not parse makes Convert.ToInt32 throw
				// FormatException, and a null price throws before parsing.
				Data.Owner.PairsGrid[8, RowIndex].Value = (Convert.ToInt32(Data.OpenPrice.Replace(StringDecoder.Decode("/"), string.Empty)) - Convert.ToInt32(Data.ClosePrice.Replace(StringDecoder.Decode("/"), string.Empty))).ToString();
			}

			internal void WriteReverseDifference()
			{
				// Uses the same parsing with the operands swapped, so the 1250/1200 example gives
				// "-50".
				Data.Owner.PairsGrid[8, RowIndex].Value = (Convert.ToInt32(Data.ClosePrice.Replace(StringDecoder.Decode("/"), string.Empty)) - Convert.ToInt32(Data.OpenPrice.Replace(StringDecoder.Decode("/"), string.Empty))).ToString();
			}

			internal void WriteClosePrice()
			{
				Data.Owner.PairsGrid[9, RowIndex].Value = Data.ClosePrice;
			}

			internal void WriteOpenPrice()
			{
				Data.Owner.PairsGrid[10, RowIndex].Value = Data.OpenPrice;
			}
		}

		private sealed class ExceptionReporterGamma
		{
			public Exception CaughtException;

			internal void LogException()
			{
				Program.LogMessage(CaughtException.ToString());
			}
		}

		/// <summary>
		/// Shows the balance_after value from a buy reply in ClientBalanceBox. Both methods set the
		/// control directly and so need the UI thread.
		/// </summary>
		private sealed class BalanceDisplayUpdater
		{
			public BuyMessage BuyResult;

			public TradingForm Owner;

			internal void ShowBalance()
			{
                Owner.ClientBalanceBox.Text = TradingForm.ParseDouble(BuyResult.buy.balance_after).ToString(StringDecoder.Decode(""));
			}

			internal void ShowBalanceFormatted()
			{
                // Differs from ShowBalance only in the decoded format string passed to
                // Double.ToString.
                Owner.ClientBalanceBox.Text = TradingForm.ParseDouble(BuyResult.buy.balance_after).ToString(StringDecoder.Decode("4ĭȲ̱"));
			}
		}

		private sealed class ExceptionReporterDelta
		{
			public Exception CaughtException;

			internal void LogException()
			{
                Program.LogMessage(CaughtException.ToString());
			}
		}

		/// <summary>
		/// Holds the fields of one submitted order. SendSymbol needs Owner, and SendSubmission uses
		/// only the static Program helper.
		/// </summary>
		private sealed class OrderSubmission
		{
			public string Symbol;

			public string Side;

			public string Price;

			public string Quantity;

			public string Account;

			public string Signature;

			public TradingForm Owner;

			internal void SendSubmission()
			{
				// Arguments are positional, so their order here must match AddFirstGridRow's
				// parameter order.
				Program.AddFirstGridRow(Symbol, Side, Price, Quantity, Account, Signature);
			}

			internal void SendSymbol()
			{
                // Wraps Symbol in decoded text and sends it on the form's current socket. A null
                // or closed ActiveSocket fails here, and nothing catches the failure.
                Owner.ActiveSocket.Send(StringDecoder.Decode("") + Symbol + StringDecoder.Decode(""));
			}
		}

		private sealed class ExceptionReporterEpsilon
		{
			public Exception CaughtException;

			internal void LogException()
			{
				Program.LogMessage(CaughtException.ToString());
			}
		}

		private sealed class ExceptionReporterZeta
		{
			public Exception CaughtException;

			internal void LogException()
			{
				Program.LogMessage(CaughtException.ToString());
			}
		}

		private sealed class ExceptionReporterEta
		{
			public Exception CaughtException;

			internal void LogException()
			{
				Program.LogMessage(CaughtException.ToString());
			}
		}

		private sealed class ExceptionReporterTheta
		{
			public Exception CaughtException;

			internal void LogException()
			{
				Program.LogMessage(CaughtException.ToString());
			}
		}

		private sealed class ExceptionReporterIota
		{
			public Exception CaughtException;

			internal void LogException()
			{
				Program.LogMessage(CaughtException.ToString());
			}
		}

		private sealed class ExceptionReporterKappa
		{
			public Exception CaughtException;

			internal void LogException()
			{
				Program.LogMessage(CaughtException.ToString());
			}
		}

		private sealed class ExceptionReporterLambda
		{
			public Exception CaughtException;

			internal void LogException()
			{
				Program.LogMessage(CaughtException.ToString());
			}
		}

		private sealed class ExceptionReporterMu
		{
			public Exception CaughtException;

			internal void LogException()
			{
				Program.LogMessage(CaughtException.ToString());
			}
		}

		private sealed class ExceptionReporterNu
		{
			public Exception CaughtException;

			internal void LogException()
			{
				Program.LogMessage(CaughtException.ToString());
			}
		}

		private sealed class ExceptionReporterXi
		{
			public Exception CaughtException;

			internal void LogException()
			{
				Program.LogMessage(CaughtException.ToString());
			}
		}

		private sealed class ClockTitleUpdater
		{
			public DateTime Timestamp;

			public TradingForm Owner;

			internal void UpdateTitle()
			{
                // Puts the long-time form of Timestamp, in the current culture, after a decoded
                // prefix in the form's title bar.
                Owner.Text = StringDecoder.Decode("") + Timestamp.ToLongTimeString();
			}
		}

		/// <summary>
		/// Builds one outgoing request from six string parts and the owner's ClientCurrencyCode,
		/// and sends it only while the client is authorized.
		/// </summary>
		private sealed class MessageDispatcher
		{
			public string Sender;

			public string Receiver;

			public string Kind;

			public string Payload;

			public string Channel;

			public string Checksum;

			public TradingForm Owner;

			internal void LogMessage()
			{
				// Logs all six parts in field order, separated by decoded separators.
				Program.LogMessage(StringDecoder.Decode("") + Sender + StringDecoder.Decode("!") + Receiver + StringDecoder.Decode("!") + Kind + StringDecoder.Decode("!") + Payload + StringDecoder.Decode("!") + Channel + StringDecoder.Decode("!") + Checksum);
			}

			internal void DispatchMessage()
			{
				try
				{
					// When the client is not authorized, nothing is sent and only a decoded notice
					// is logged on the UI thread.
					if (Owner.IsClientAuthorized)
					{
						string text = StringDecoder.Decode("");
						// The two branches build the same request, except that the first includes
						// Checksum and the second leaves it out. Kind appears twice in both.
						if (Payload == StringDecoder.Decode(""))
						{
                            text = StringDecoder.Decode("") + Kind + StringDecoder.Decode("") + Kind + StringDecoder.Decode("") + Receiver + StringDecoder.Decode("") + Owner.ClientCurrencyCode + StringDecoder.Decode("") + Channel + StringDecoder.Decode("") + Checksum + StringDecoder.Decode("") + Sender + StringDecoder.Decode("!ſɼ");
						}
						else if (Payload == StringDecoder.Decode(""))
						{
                            text = StringDecoder.Decode("") + Kind + StringDecoder.Decode("") + Kind + StringDecoder.Decode("") + Receiver + StringDecoder.Decode("") + Owner.ClientCurrencyCode + StringDecoder.Decode("") + Channel + StringDecoder.Decode("") + Sender + StringDecoder.Decode("!ſɼ");
						}
                        // Sends text whether or not a branch matched; when neither matched, text
                        // still holds its initial decoded value.
                        Owner.ActiveSocket.Send(text);
					}
					else
					{
						Owner.Invoke(new Action(delegate()
						{
							Program.LogMessage(StringDecoder.Decode(""));
						}));
					}
				}
				catch (Exception exception_)
				{
					// Any exception from building or sending is caught and logged on the UI thread
					// through Invoke rather than passed to the caller.
					Owner.Invoke(new Action(delegate()
					{
						Program.LogMessage(StringDecoder.Decode("") + exception_.ToString());
					}));
				}
			}

			/// <summary>
			/// Static fields are shared by every dispatcher and by the form; Instance is created
			/// once when the class is first used.
			/// </summary>
			[Serializable]
			internal sealed class DispatcherStatics
			{
				public static Action ActiveCallback;

				public static readonly DispatcherStatics Instance = new DispatcherStatics();
			}
		}

		/// <summary>
		/// Logs a dispatcher's first four parts followed by its own Suffix, so Dispatcher must be
		/// set first.
		/// </summary>
		private sealed class MessageDetailReporter
		{
			public string Suffix;

			public MessageDispatcher Dispatcher;

			internal void LogDetails()
			{
				Program.LogMessage(StringDecoder.Decode("") + Dispatcher.Sender + StringDecoder.Decode("!") + Dispatcher.Receiver + StringDecoder.Decode("!") + Dispatcher.Kind + StringDecoder.Decode("!") + Dispatcher.Payload + StringDecoder.Decode("!") + Suffix);
			}
		}

		private sealed class ExceptionReporterOmicron
		{
			public Exception CaughtException;

			internal void LogException()
			{
				Program.LogMessage(StringDecoder.Decode("") + CaughtException.ToString());
			}
		}

		private sealed class ExceptionReporterPi
		{
			public Exception CaughtException;

			internal void LogException()
			{
				Program.LogMessage(StringDecoder.Decode("") + CaughtException.ToString());
			}
		}

		private sealed class ExceptionReporterRho
		{
			public Exception CaughtException;

			internal void LogException()
			{
				Program.LogMessage(CaughtException.ToString());
			}
		}

		private sealed class ExceptionReporterSigma
		{
			public Exception CaughtException;

			internal void LogException()
			{
				Program.LogMessage(CaughtException.ToString());
			}
		}

		private sealed class ExceptionReporterTau
		{
			public Exception CaughtException;

			internal void LogException()
			{
				Program.LogMessage(CaughtException.ToString());
			}
		}

		private sealed class ExceptionReporterUpsilon
		{
			public Exception CaughtException;

			internal void LogException()
			{
				Program.LogMessage(CaughtException.ToString());
			}
		}

		private sealed class ExceptionReporterPhi
		{
			public Exception CaughtException;

			internal void LogException()
			{
				Program.LogMessage(CaughtException.ToString());
			}
		}

		/// <summary>
		/// Sends a request built from the two long bounds between decoded fragments. Start2 and End
		/// are written as given, with no ordering check.
		/// </summary>
		private sealed class RangeSender
		{
			public TradingForm Owner;

			public long Start2;

			public long End;

			internal void SendRange()
			{
                Owner.ActiveSocket.Send(StringDecoder.Decode("") + Start2.ToString() + StringDecoder.Decode("") + End.ToString() + StringDecoder.Decode(""));
			}
		}

		private sealed class ExceptionReporterChi
		{
			public Exception CaughtException;

			internal void LogException()
			{
				Program.LogMessage(CaughtException.ToString());
			}
		}

		private sealed class ExceptionReporterPsi
		{
			public Exception CaughtException;

			internal void LogException()
			{
				Program.LogMessage(CaughtException.ToString());
			}
		}

		private sealed class ExceptionReporterOmega
		{
			public Exception CaughtException;

			internal void LogException()
			{
				Program.LogMessage(CaughtException.ToString());
			}
		}

		private sealed class ExceptionReporterAleph
		{
			public Exception CaughtException;

			internal void LogException()
			{
				Program.LogMessage(CaughtException.ToString());
			}
		}

		private sealed class ExceptionReporterBeth
		{
			public Exception CaughtException;

			internal void LogException()
			{
				Program.LogMessage(CaughtException.ToString());
			}
		}

		/// <summary>
		/// Its static Action fields and Instance are shared across the whole form; the three report
		/// methods each log one fixed decoded message.
		/// </summary>
		[Serializable]
		private sealed class ActionCache
		{
			public static readonly ActionCache Instance = new ActionCache();

			public static Action DeferredAction01;

			public static Action DeferredAction02;

			public static Action DeferredAction03;

			public static Action DeferredAction04;

			public static Action DeferredAction05;

			public static Action DeferredAction06;

			public static Action DeferredAction07;

			public static Action DeferredAction08;

			public static Action DeferredAction09;

			public static Action DeferredAction10;

			public static Action DeferredAction11;

			public static Action DeferredAction12;

			public static Action DeferredAction13;

			public static Action DeferredAction14;

			public static Action DeferredAction15;

			public static Action DeferredAction16;

			public static Action DeferredAction17;

			public static Action DeferredAction18;

			public static Action DeferredAction19;

			internal void ReportStatusOne()
			{
				Program.LogMessage(StringDecoder.Decode(""));
			}

			internal void ReportStatusTwo()
			{
				Program.LogMessage(StringDecoder.Decode(""));
			}

			internal void ReportStatusThree()
			{
				Program.LogMessage(StringDecoder.Decode(""));
			}
		}

		/// <summary>
		/// Holds one order's fields for logging and for OrderContext.SendOrder. Owner must be set
		/// before sending.
		/// </summary>
		private sealed class OrderData
		{
			public string Symbol;

			public string Side;

			public string Quantity;

			public string Price;

			public string Account;

			public string Signature;

			public TradingForm Owner;

			internal void LogOrder()
			{
				Program.LogMessage(StringDecoder.Decode("") + Symbol + StringDecoder.Decode("!") + Side + StringDecoder.Decode("!") + Quantity + StringDecoder.Decode("!") + Price + StringDecoder.Decode("!") + Account + StringDecoder.Decode("!") + Signature);
			}
		}

		/// <summary>
		/// Wraps an OrderData for sending and keeps any exception raised while sending in Error.
		/// </summary>
		private sealed class OrderContext
		{
			public string Suffix;

			public Exception Error;

			public OrderData Order;

			internal void LogOrderDetails()
			{
				Program.LogMessage(StringDecoder.Decode("") + Order.Symbol + StringDecoder.Decode("!") + Order.Side + StringDecoder.Decode("!") + Order.Quantity + StringDecoder.Decode("!") + Order.Price + StringDecoder.Decode("!") + Suffix);
			}

			internal void SendOrder()
			{
				try
				{
					// When the client is not authorized, the order is not sent and a decoded
					// notice is logged on the UI thread.
					if (Order.Owner.IsClientAuthorized)
					{
						string text = StringDecoder.Decode("");
						// The two templates differ only in whether Signature is included. Quantity
						// appears twice in each.
						if (Order.Price == StringDecoder.Decode(""))
						{
							text = string.Concat(new string[]
							{
								StringDecoder.Decode(""),
								Order.Quantity,
								StringDecoder.Decode(""),
								Order.Quantity,
								StringDecoder.Decode(""),
								Order.Side,
								StringDecoder.Decode(""),
								Order.Owner.ClientCurrencyCode,
								StringDecoder.Decode(""),
								Order.Account,
								StringDecoder.Decode(""),
								Order.Signature,
								StringDecoder.Decode(""),
								Order.Symbol,
								StringDecoder.Decode("!ſɼ")
							});
						}
						else if (Order.Price == StringDecoder.Decode(""))
						{
							text = string.Concat(new string[]
							{
								StringDecoder.Decode(""),
								Order.Quantity,
								StringDecoder.Decode(""),
								Order.Quantity,
								StringDecoder.Decode(""),
								Order.Side,
								StringDecoder.Decode(""),
								Order.Owner.ClientCurrencyCode,
								StringDecoder.Decode(""),
								Order.Account,
								StringDecoder.Decode(""),
								Order.Symbol,
								StringDecoder.Decode("!ſɼ")
							});
						}
						// If neither Price branch matched, the initial decoded text is what gets
						// sent.
						Order.Owner.ActiveSocket.Send(text);
					}
					else
					{
						Order.Owner.Invoke(new Action(delegate()
						{
							Program.LogMessage(StringDecoder.Decode(""));
						}));
					}
				}
				catch (Exception exception2)
				{
					// Stores the exception in the field before Invoke so that the delegate, and a
					// later ReportError call, read the same value.
					Error = exception2;
					Order.Owner.Invoke(new Action(delegate()
					{
						Program.LogMessage(string.Concat(StringDecoder.Decode(""), Error.ToString()));
					}));
				}
			}

			internal void ReportError()
			{
				// Error is assigned only in SendOrder's catch block, so calling this before a
				// failed send throws NullReferenceException.
				Program.LogMessage(StringDecoder.Decode("") + Error.ToString());
			}
		}

		private sealed class ErrorHandler
		{
			public Exception Error;

			/// <summary>
			/// Logs a decoded prefix followed by the exception text; Error must be assigned first.
			/// </summary>
			internal void ReportError()
			{
				Program.LogMessage(StringDecoder.Decode("") + Error.ToString());
			}
		}

	}
}
