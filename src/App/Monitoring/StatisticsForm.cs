/*
 * A small fixed-size window for picking a date range. Its Show click zeroes the main form's five
 * statistics fields and hands the range to SendStatus as Unix seconds. The value labels are
 * public, so code outside the form can set them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace App.Monitoring;

public class StatisticsForm : Form
{
	private IContainer components;

	private Label fromLabel;

	public DateTimePicker FromPicker;

	private Label toLabel;

	public DateTimePicker ToPicker;

	private Button showButton;

	private Label profitLabel;

	public Label ProfitValue;

	private Label tradesLabel;

	public Label TradesValue;

	private Label wonLabel;

	public Label WonValue;

	private Label lostLabel;

	public Label LostValue;

	private Label winPercentLabel;

	public Label WinPercentValue;

	public StatisticsForm()
	{
		InitializeComponent();
	}

	private void showButton_Click(object sender, EventArgs e)
	{
		try
		{
			Program.MainForm.StatsProfit = 0.0;
			Program.MainForm.StatsTradeCount = 0;
			Program.MainForm.StatsWonCount = 0;
			Program.MainForm.StatsLostCount = 0;
			Program.MainForm.StatsWinPercent = 0.0;
			// SendStatus gets the To date first and the From date second. Any exception thrown by
			// it or by the resets above is only logged.
			Program.MainForm.SendStatus(TradingForm.ToUnixSeconds(ToPicker.Value), TradingForm.ToUnixSeconds(FromPicker.Value));
		}
		catch (Exception ex)
		{
			Program.LogMessage(ex.ToString());
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		fromLabel = new System.Windows.Forms.Label();
		FromPicker = new System.Windows.Forms.DateTimePicker();
		toLabel = new System.Windows.Forms.Label();
		ToPicker = new System.Windows.Forms.DateTimePicker();
		showButton = new System.Windows.Forms.Button();
		profitLabel = new System.Windows.Forms.Label();
		ProfitValue = new System.Windows.Forms.Label();
		tradesLabel = new System.Windows.Forms.Label();
		TradesValue = new System.Windows.Forms.Label();
		wonLabel = new System.Windows.Forms.Label();
		WonValue = new System.Windows.Forms.Label();
		lostLabel = new System.Windows.Forms.Label();
		LostValue = new System.Windows.Forms.Label();
		winPercentLabel = new System.Windows.Forms.Label();
		WinPercentValue = new System.Windows.Forms.Label();
		SuspendLayout();
		fromLabel.AutoSize = true;
		fromLabel.Location = new System.Drawing.Point(10, 14);
		fromLabel.Name = "fromLabel";
		fromLabel.Text = "From";
		FromPicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
		FromPicker.Location = new System.Drawing.Point(60, 10);
		FromPicker.Name = "FromPicker";
		FromPicker.Size = new System.Drawing.Size(110, 20);
		FromPicker.TabIndex = 0;
		toLabel.AutoSize = true;
		toLabel.Location = new System.Drawing.Point(10, 44);
		toLabel.Name = "toLabel";
		toLabel.Text = "To";
		ToPicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
		ToPicker.Location = new System.Drawing.Point(60, 40);
		ToPicker.Name = "ToPicker";
		ToPicker.Size = new System.Drawing.Size(110, 20);
		ToPicker.TabIndex = 1;
		showButton.Location = new System.Drawing.Point(60, 70);
		showButton.Name = "showButton";
		showButton.Size = new System.Drawing.Size(110, 23);
		showButton.TabIndex = 2;
		showButton.Text = "Show";
		showButton.Click += new System.EventHandler(showButton_Click);
		profitLabel.AutoSize = true;
		profitLabel.Location = new System.Drawing.Point(10, 105);
		profitLabel.Name = "profitLabel";
		profitLabel.Text = "Profit";
		ProfitValue.AutoSize = true;
		ProfitValue.Location = new System.Drawing.Point(100, 105);
		ProfitValue.Name = "ProfitValue";
		tradesLabel.AutoSize = true;
		tradesLabel.Location = new System.Drawing.Point(10, 128);
		tradesLabel.Name = "tradesLabel";
		tradesLabel.Text = "Trades";
		TradesValue.AutoSize = true;
		TradesValue.Location = new System.Drawing.Point(100, 128);
		TradesValue.Name = "TradesValue";
		wonLabel.AutoSize = true;
		wonLabel.Location = new System.Drawing.Point(10, 151);
		wonLabel.Name = "wonLabel";
		wonLabel.Text = "Won";
		WonValue.AutoSize = true;
		WonValue.Location = new System.Drawing.Point(100, 151);
		WonValue.Name = "WonValue";
		lostLabel.AutoSize = true;
		lostLabel.Location = new System.Drawing.Point(10, 174);
		lostLabel.Name = "lostLabel";
		lostLabel.Text = "Lost";
		LostValue.AutoSize = true;
		LostValue.Location = new System.Drawing.Point(100, 174);
		LostValue.Name = "LostValue";
		winPercentLabel.AutoSize = true;
		winPercentLabel.Location = new System.Drawing.Point(10, 197);
		winPercentLabel.Name = "winPercentLabel";
		winPercentLabel.Text = "Win %";
		WinPercentValue.AutoSize = true;
		WinPercentValue.Location = new System.Drawing.Point(100, 197);
		WinPercentValue.Name = "WinPercentValue";
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(190, 225);
		base.Controls.Add(fromLabel);
		base.Controls.Add(FromPicker);
		base.Controls.Add(toLabel);
		base.Controls.Add(ToPicker);
		base.Controls.Add(showButton);
		base.Controls.Add(profitLabel);
		base.Controls.Add(ProfitValue);
		base.Controls.Add(tradesLabel);
		base.Controls.Add(TradesValue);
		base.Controls.Add(wonLabel);
		base.Controls.Add(WonValue);
		base.Controls.Add(lostLabel);
		base.Controls.Add(LostValue);
		base.Controls.Add(winPercentLabel);
		base.Controls.Add(WinPercentValue);
		base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = "StatisticsForm";
		base.ShowIcon = false;
		Text = "Statistics";
		ResumeLayout(false);
		PerformLayout();
	}
}
