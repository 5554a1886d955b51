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
        public static decimal DefaultDecimal = default(decimal);

        public static string ActiveContractId = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

        private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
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

        public static Process OpenUrl(string url)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo
            {
                FileName = url,
                UseShellExecute = true
            };
            return Process.Start(startInfo);
        }

        private void SendNewAuthorize()
        {
            NewSocket.Send(StringDecoder.Decode(" dx| Sbyȩƺɼɼɔʕ ͗̚ύδψυ ") + AuthMessage + StringDecoder.Decode(" ż"));
        }

        private void InvokeConnectAsync()
        {
            ConnectAsync();
        }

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

        private void LogSecondSetting()
        {
            Program.LogMessage(StringDecoder.Decode("5ĭȨ̨έ̗̔ς͖͖͇͙͙̓̂́̑ͮ͌̏͊ͪͤͪ͒͗͋̂ͪͬͭ͗ͩ͂̚͘̕͝͠͞ͅ  ") + SecondNumericUpDown.Value.ToString() + StringDecoder.Decode("#ħȡ"));
        }

        private void LogFirstSetting()
        {
            Program.LogMessage(StringDecoder.Decode("(ĭȨ̨έ̗̔ς͖͖͇͙͙̓̂́̑ͮ͌̏͊ͪͤͪ͒͗͋̂̚͘Ꜵᷝ ͚͌̓͌͐̊͗̓ͣ́̚   ") + FirstNumericUpDown.Value.ToString() + StringDecoder.Decode("#ħȡ"));
        }

        private void UpdateDifferenceB()
        {
            DifferenceTextBoxB.Text = (ParseDouble(ValueTextBoxB.Text) - ParseDouble(ClientId)).ToString(StringDecoder.Decode(""));
        }

        private void UpdateDifferenceBFormatted()
        {
            DifferenceTextBoxB.Text = (ParseDouble(ValueTextBoxB.Text) - ParseDouble(ClientId)).ToString(StringDecoder.Decode("4ĭȲ̱"));
        }

        private void LogClientId()
        {
            Program.LogMessage(StringDecoder.Decode("7ĭȨ̨έ̗̔ς͖͖͇͙͙̓̂́̑ͮ͌̏͊ͪͤͪ͒͗͋̂ͪͬͭ͗ͩ͂̚͘̕͝͡   ") + ClientId);
        }

        private void InvokeConnectAsync2()
        {
            ConnectAsync();
        }

        private void SendActiveAuthorize()
        {
            ActiveSocket.Send(StringDecoder.Decode(" dx| Sbyȩƺɼɼɔʕ ͗̚ύδψυ ") + ContractId + StringDecoder.Decode(" ż"));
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

        private void ScrollPairsToEnd()
        {
            PairsGrid.FirstDisplayedCell = PairsGrid.Rows[PairsGrid.Rows.Count - 1].Cells[0];
        }

        private void UpdateDifferenceA()
        {
            DifferenceTextBoxA.Text = (ParseDouble(ValueTextBoxA.Text) - ParseDouble(BaseValue)).ToString(StringDecoder.Decode(""));
        }

        private void UpdateDifferenceAFormatted()
        {
            DifferenceTextBoxA.Text = (ParseDouble(ValueTextBoxA.Text) - ParseDouble(BaseValue)).ToString(StringDecoder.Decode("4ĭȲ̱"));
        }

        private void LogBaseValue()
        {
            Program.LogMessage(StringDecoder.Decode("7ĭȨ̨έ̗̔ς͖͖͇͙͙̓̂́̑ͮ͌̏͊ͪͤͪ͒͗͋̂ͪͬͭ͗ͩ͂̚͘̕͝͡   ") + BaseValue);
        }

        private void UpdateDifferenceA2()
        {
            DifferenceTextBoxA.Text = (ParseDouble(ValueTextBoxA.Text) - ParseDouble(BaseValue)).ToString(StringDecoder.Decode(""));
        }

        private void UpdateDifferenceAFormatted2()
        {
            DifferenceTextBoxA.Text = (ParseDouble(ValueTextBoxA.Text) - ParseDouble(BaseValue)).ToString(StringDecoder.Decode("4ĭȲ̱"));
        }

        private void InvokeConnectSocket2()
        {
            ConnectSocket();
        }

        private void ClearPairsGrid()
        {
            PairsGrid.Rows.Clear();
        }

        private void ClearContractsGrid()
        {
            ContractsGrid.Rows.Clear();
        }

        private void ClickStartButton()
        {
            StartButton.PerformClick();
        }

        private void ClickStartButton2()
        {
            StartButton.PerformClick();
        }

        private void InvokeConnectSocket3()
        {
            ConnectSocket();
        }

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
            DifferenceTextBoxB.Text = (ParseDouble(ValueTextBoxB.Text) - ParseDouble(ClientId)).ToString(StringDecoder.Decode(""));
        }

        private void UpdateDifferenceBFormatted2()
        {
            DifferenceTextBoxB.Text = (ParseDouble(ValueTextBoxB.Text) - ParseDouble(ClientId)).ToString(StringDecoder.Decode("4ĭȲ̱"));
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TradingForm));
            SuspendLayout();
            ClientSize = new Size(284, 261);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "TradingForm";
            ResumeLayout(false);
        }

        public class AuthorizeInfo
        {
            public string currency { get; set; }

            public string email { get; set; }

            public List<string> scopes { get; set; }

            public string balance { get; set; }

            public string landing_company_name { get; set; }

            public string fullname { get; set; }

            public string loginid { get; set; }

            public int is_virtual { get; set; }
        }

        public class AuthorizeRequest
        {
            public string authorize { get; set; }
        }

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

            [JsonProperty("spot")]
            public string Spot { get; set; }

            public string display_value { get; set; }

            public string ask_price { get; set; }

            public string spot_time { get; set; }

            public int date_start { get; set; }

            [JsonProperty("id")]
            public string Id { get; set; }

            public double payout { get; set; }
        }

        public class ProposalMessage
        {
            public ProposalParameters echo_req { get; set; }

            public ProposalDetails proposal { get; set; }

            public string msg_type { get; set; }
        }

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
            public double price { get; set; }

            [JsonProperty("buy")]
            public string Buy { get; set; }

            public BuyParameters parameters { get; set; }

            public BuyPassthrough passthrough { get; set; }

            public int req_id { get; set; }
        }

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

            public double buy_price { get; set; }

            public double payout { get; set; }
        }

        public class BuyMessage
        {
            public BuyRequest echo_req { get; set; }

            public string msg_type { get; set; }

            [JsonProperty("buy")]
            public BuyContract Buy { get; set; }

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

            [JsonProperty("time")]
            public int Time { get; set; }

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
        }
    }
}
