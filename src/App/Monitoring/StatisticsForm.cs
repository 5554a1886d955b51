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

	private Label countOneLabel;

	public Label CountOneValue;

	private Label countTwoLabel;

	public Label CountTwoValue;

	private Label okLabel;

	public Label OkValue;

	private Label errorLabel;

	public Label ErrorValue;

	private Label countThreeLabel;

	public Label CountThreeValue;

	public StatisticsForm()
	{
		InitializeComponent();
	}

	private void showButton_Click(object sender, EventArgs e)
	{
		try
		{
			Program.MainForm.RatioA = 0.0;
			Program.MainForm.Amount25 = 0;
			Program.MainForm.Amount26 = 0;
			Program.MainForm.Amount27 = 0;
			Program.MainForm.RatioB = 0.0;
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
		countOneLabel = new System.Windows.Forms.Label();
		CountOneValue = new System.Windows.Forms.Label();
		countTwoLabel = new System.Windows.Forms.Label();
		CountTwoValue = new System.Windows.Forms.Label();
		okLabel = new System.Windows.Forms.Label();
		OkValue = new System.Windows.Forms.Label();
		errorLabel = new System.Windows.Forms.Label();
		ErrorValue = new System.Windows.Forms.Label();
		countThreeLabel = new System.Windows.Forms.Label();
		CountThreeValue = new System.Windows.Forms.Label();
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
		countOneLabel.AutoSize = true;
		countOneLabel.Location = new System.Drawing.Point(10, 105);
		countOneLabel.Name = "countOneLabel";
		countOneLabel.Text = "Profit";
		CountOneValue.AutoSize = true;
		CountOneValue.Location = new System.Drawing.Point(100, 105);
		CountOneValue.Name = "CountOneValue";
		countTwoLabel.AutoSize = true;
		countTwoLabel.Location = new System.Drawing.Point(10, 128);
		countTwoLabel.Name = "countTwoLabel";
		countTwoLabel.Text = "Trades";
		CountTwoValue.AutoSize = true;
		CountTwoValue.Location = new System.Drawing.Point(100, 128);
		CountTwoValue.Name = "CountTwoValue";
		okLabel.AutoSize = true;
		okLabel.Location = new System.Drawing.Point(10, 151);
		okLabel.Name = "okLabel";
		okLabel.Text = "Won";
		OkValue.AutoSize = true;
		OkValue.Location = new System.Drawing.Point(100, 151);
		OkValue.Name = "OkValue";
		errorLabel.AutoSize = true;
		errorLabel.Location = new System.Drawing.Point(10, 174);
		errorLabel.Name = "errorLabel";
		errorLabel.Text = "Lost";
		ErrorValue.AutoSize = true;
		ErrorValue.Location = new System.Drawing.Point(100, 174);
		ErrorValue.Name = "ErrorValue";
		countThreeLabel.AutoSize = true;
		countThreeLabel.Location = new System.Drawing.Point(10, 197);
		countThreeLabel.Name = "countThreeLabel";
		countThreeLabel.Text = "Win %";
		CountThreeValue.AutoSize = true;
		CountThreeValue.Location = new System.Drawing.Point(100, 197);
		CountThreeValue.Name = "CountThreeValue";
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(190, 225);
		base.Controls.Add(fromLabel);
		base.Controls.Add(FromPicker);
		base.Controls.Add(toLabel);
		base.Controls.Add(ToPicker);
		base.Controls.Add(showButton);
		base.Controls.Add(countOneLabel);
		base.Controls.Add(CountOneValue);
		base.Controls.Add(countTwoLabel);
		base.Controls.Add(CountTwoValue);
		base.Controls.Add(okLabel);
		base.Controls.Add(OkValue);
		base.Controls.Add(errorLabel);
		base.Controls.Add(ErrorValue);
		base.Controls.Add(countThreeLabel);
		base.Controls.Add(CountThreeValue);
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
