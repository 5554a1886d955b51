/*
 * A fixed-size dialog for editing ten daily time windows, each row being an enable checkbox plus a
 * start and an end time picker. On Load it copies each window's enabled flag and start/end minute
 * values from Program.MainForm into the controls. On FormClosing it writes every control back to
 * the same properties, whatever the close reason, so closing the dialog is what commits the edits.
 * Minute values are shown by turning them into a DateTime on 1 January 1970 whose hour and minute
 * carry the value, then read back as Hour*60+Minute. Both handlers send any exception to
 * Program.LogMessage and do not rethrow it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace App.Monitoring;

public class TimeWindowsForm : Form
{
	private IContainer components;

	/// <summary>
	/// Row n is made of periodCheckBoxn, startTimePickern, toLabeln and endTimePickern. The rows
	/// are placed 35 pixels apart, starting near y = 44.
	/// </summary>
	private CheckBox periodCheckBox1;

	private DateTimePicker endTimePicker1;

	private Label toLabel1;

	private Label toLabel2;

	private DateTimePicker endTimePicker2;

	private DateTimePicker startTimePicker2;

	private CheckBox periodCheckBox2;

	private Label toLabel3;

	private DateTimePicker endTimePicker3;

	private DateTimePicker startTimePicker3;

	private CheckBox periodCheckBox3;

	private Label toLabel4;

	private DateTimePicker endTimePicker4;

	private DateTimePicker startTimePicker4;

	private CheckBox periodCheckBox4;

	private Label toLabel5;

	private DateTimePicker endTimePicker5;

	private DateTimePicker startTimePicker5;

	private CheckBox periodCheckBox5;

	private Label toLabel6;

	private DateTimePicker endTimePicker6;

	private DateTimePicker startTimePicker6;

	private CheckBox periodCheckBox6;

	private Label toLabel7;

	private DateTimePicker endTimePicker7;

	private DateTimePicker startTimePicker7;

	private CheckBox periodCheckBox7;

	private Label toLabel8;

	private DateTimePicker endTimePicker8;

	private DateTimePicker startTimePicker8;

	private CheckBox periodCheckBox8;

	private Label toLabel9;

	private DateTimePicker endTimePicker9;

	private DateTimePicker startTimePicker9;

	private CheckBox periodCheckBox9;

	private Label toLabel10;

	private DateTimePicker endTimePicker10;

	private DateTimePicker startTimePicker10;

	private CheckBox periodCheckBox10;

	/// <summary>
	/// It is created last in InitializeComponent and has TabIndex 40, so tabbing reaches row 1's
	/// start time only after every other row.
	/// </summary>
	private DateTimePicker startTimePicker1;

	private Label titleLabel;

	/// <summary>
	/// This only builds the controls. They receive their values later, in the Load handler.
	/// </summary>
	public TimeWindowsForm()
	{
		InitializeComponent();
	}

	/// <summary>
	/// The lines run in order inside a single try, so an exception partway through leaves every
	/// later control at its designer default.
	/// </summary>
	private void TimeWindowsForm_Load(object sender, EventArgs e)
	{
		try
		{
			// The dialog copies the main form's top-left corner, so it opens over the main form.
			base.DesktopLocation = new Point(Program.MainForm.DesktopLocation.X, Program.MainForm.DesktopLocation.Y);
			periodCheckBox1.Checked = Program.MainForm.TimeWindow1Enabled;
			periodCheckBox2.Checked = Program.MainForm.TimeWindow2Enabled;
			periodCheckBox3.Checked = Program.MainForm.TimeWindow3Enabled;
			periodCheckBox4.Checked = Program.MainForm.TimeWindow4Enabled;
			periodCheckBox5.Checked = Program.MainForm.TimeWindow5Enabled;
			periodCheckBox6.Checked = Program.MainForm.TimeWindow6Enabled;
			periodCheckBox7.Checked = Program.MainForm.TimeWindow7Enabled;
			periodCheckBox8.Checked = Program.MainForm.TimeWindow8Enabled;
			periodCheckBox9.Checked = Program.MainForm.TimeWindow9Enabled;
			periodCheckBox10.Checked = Program.MainForm.TimeWindow10Enabled;
			// Hours and minutes are added separately. For an integer minute count such as 570,
			// 570/60 = 9 hours plus 570%60 = 30 minutes gives 09:30. A count of 1500 lands on 2
			// January at 01:00, so the picker shows 01:00 and closing stores 60.
			DateTime value = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddHours(Program.MainForm.TimeWindow1Start / 60).AddMinutes(Program.MainForm.TimeWindow1Start % 60);
			startTimePicker1.Value = value;
			value = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddHours(Program.MainForm.TimeWindow1End / 60).AddMinutes(Program.MainForm.TimeWindow1End % 60);
			endTimePicker1.Value = value;
			value = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddHours(Program.MainForm.TimeWindow2Start / 60).AddMinutes(Program.MainForm.TimeWindow2Start % 60);
			startTimePicker2.Value = value;
			value = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddHours(Program.MainForm.TimeWindow2End / 60).AddMinutes(Program.MainForm.TimeWindow2End % 60);
			endTimePicker2.Value = value;
			value = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddHours(Program.MainForm.TimeWindow3Start / 60).AddMinutes(Program.MainForm.TimeWindow3Start % 60);
			startTimePicker3.Value = value;
			value = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddHours(Program.MainForm.TimeWindow3End / 60).AddMinutes(Program.MainForm.TimeWindow3End % 60);
			endTimePicker3.Value = value;
			value = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddHours(Program.MainForm.TimeWindow4Start / 60).AddMinutes(Program.MainForm.TimeWindow4Start % 60);
			startTimePicker4.Value = value;
			value = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddHours(Program.MainForm.TimeWindow4End / 60).AddMinutes(Program.MainForm.TimeWindow4End % 60);
			endTimePicker4.Value = value;
			value = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddHours(Program.MainForm.TimeWindow5Start / 60).AddMinutes(Program.MainForm.TimeWindow5Start % 60);
			startTimePicker5.Value = value;
			value = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddHours(Program.MainForm.TimeWindow5End / 60).AddMinutes(Program.MainForm.TimeWindow5End % 60);
			endTimePicker5.Value = value;
			value = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddHours(Program.MainForm.TimeWindow6Start / 60).AddMinutes(Program.MainForm.TimeWindow6Start % 60);
			startTimePicker6.Value = value;
			value = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddHours(Program.MainForm.TimeWindow6End / 60).AddMinutes(Program.MainForm.TimeWindow6End % 60);
			endTimePicker6.Value = value;
			value = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddHours(Program.MainForm.TimeWindow7Start / 60).AddMinutes(Program.MainForm.TimeWindow7Start % 60);
			startTimePicker7.Value = value;
			value = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddHours(Program.MainForm.TimeWindow7End / 60).AddMinutes(Program.MainForm.TimeWindow7End % 60);
			endTimePicker7.Value = value;
			value = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddHours(Program.MainForm.TimeWindow8Start / 60).AddMinutes(Program.MainForm.TimeWindow8Start % 60);
			startTimePicker8.Value = value;
			value = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddHours(Program.MainForm.TimeWindow8End / 60).AddMinutes(Program.MainForm.TimeWindow8End % 60);
			endTimePicker8.Value = value;
			value = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddHours(Program.MainForm.TimeWindow9Start / 60).AddMinutes(Program.MainForm.TimeWindow9Start % 60);
			startTimePicker9.Value = value;
			value = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddHours(Program.MainForm.TimeWindow9End / 60).AddMinutes(Program.MainForm.TimeWindow9End % 60);
			endTimePicker9.Value = value;
			value = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddHours(Program.MainForm.TimeWindow10Start / 60).AddMinutes(Program.MainForm.TimeWindow10Start % 60);
			startTimePicker10.Value = value;
			value = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddHours(Program.MainForm.TimeWindow10End / 60).AddMinutes(Program.MainForm.TimeWindow10End % 60);
			endTimePicker10.Value = value;
		}
		catch (Exception ex)
		{
			// The full exception text, with its stack trace, is logged. The form still opens with
			// whatever values were set before the failure.
			Program.LogMessage(ex.ToString());
		}
	}

	/// <summary>
	/// The close is never cancelled here, so the values are saved and the form closes in one step.
	/// </summary>
	private void TimeWindowsForm_FormClosing(object sender, FormClosingEventArgs e)
	{
		try
		{
			// The flags are saved before the times. If a time write throws, the flags are already
			// stored but the later times are not.
			Program.MainForm.TimeWindow1Enabled = periodCheckBox1.Checked;
			Program.MainForm.TimeWindow2Enabled = periodCheckBox2.Checked;
			Program.MainForm.TimeWindow3Enabled = periodCheckBox3.Checked;
			Program.MainForm.TimeWindow4Enabled = periodCheckBox4.Checked;
			Program.MainForm.TimeWindow5Enabled = periodCheckBox5.Checked;
			Program.MainForm.TimeWindow6Enabled = periodCheckBox6.Checked;
			Program.MainForm.TimeWindow7Enabled = periodCheckBox7.Checked;
			Program.MainForm.TimeWindow8Enabled = periodCheckBox8.Checked;
			Program.MainForm.TimeWindow9Enabled = periodCheckBox9.Checked;
			Program.MainForm.TimeWindow10Enabled = periodCheckBox10.Checked;
			// Only the hour and minute of the picker value are used, so the date and seconds are
			// dropped. For example, 17:45 gives 17*60+45 = 1065, and every saved value falls
			// within 0 to 1439.
			Program.MainForm.TimeWindow1Start = startTimePicker1.Value.Hour * 60 + startTimePicker1.Value.Minute;
			Program.MainForm.TimeWindow2Start = startTimePicker2.Value.Hour * 60 + startTimePicker2.Value.Minute;
			Program.MainForm.TimeWindow3Start = startTimePicker3.Value.Hour * 60 + startTimePicker3.Value.Minute;
			Program.MainForm.TimeWindow4Start = startTimePicker4.Value.Hour * 60 + startTimePicker4.Value.Minute;
			Program.MainForm.TimeWindow5Start = startTimePicker5.Value.Hour * 60 + startTimePicker5.Value.Minute;
			Program.MainForm.TimeWindow6Start = startTimePicker6.Value.Hour * 60 + startTimePicker6.Value.Minute;
			Program.MainForm.TimeWindow7Start = startTimePicker7.Value.Hour * 60 + startTimePicker7.Value.Minute;
			Program.MainForm.TimeWindow8Start = startTimePicker8.Value.Hour * 60 + startTimePicker8.Value.Minute;
			Program.MainForm.TimeWindow9Start = startTimePicker9.Value.Hour * 60 + startTimePicker9.Value.Minute;
			Program.MainForm.TimeWindow10Start = startTimePicker10.Value.Hour * 60 + startTimePicker10.Value.Minute;
			Program.MainForm.TimeWindow1End = endTimePicker1.Value.Hour * 60 + endTimePicker1.Value.Minute;
			Program.MainForm.TimeWindow2End = endTimePicker2.Value.Hour * 60 + endTimePicker2.Value.Minute;
			Program.MainForm.TimeWindow3End = endTimePicker3.Value.Hour * 60 + endTimePicker3.Value.Minute;
			Program.MainForm.TimeWindow4End = endTimePicker4.Value.Hour * 60 + endTimePicker4.Value.Minute;
			Program.MainForm.TimeWindow5End = endTimePicker5.Value.Hour * 60 + endTimePicker5.Value.Minute;
			Program.MainForm.TimeWindow6End = endTimePicker6.Value.Hour * 60 + endTimePicker6.Value.Minute;
			Program.MainForm.TimeWindow7End = endTimePicker7.Value.Hour * 60 + endTimePicker7.Value.Minute;
			Program.MainForm.TimeWindow8End = endTimePicker8.Value.Hour * 60 + endTimePicker8.Value.Minute;
			Program.MainForm.TimeWindow9End = endTimePicker9.Value.Hour * 60 + endTimePicker9.Value.Minute;
			Program.MainForm.TimeWindow10End = endTimePicker10.Value.Hour * 60 + endTimePicker10.Value.Minute;
		}
		catch (Exception ex)
		{
			// The failure is only logged, and the form still closes with a partial save.
			Program.LogMessage(ex.ToString());
		}
	}

	/// <summary>
	/// This releases the components container when it exists, before the base form disposes its
	/// child controls.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Layout is suspended while the controls are configured and resumed at the end. Each row
	/// places the checkbox at x 10, the start picker at 98, the label at 159 and the end picker at
	/// 183. Every picker uses a custom format with ShowUpDown, so times change through a spinner
	/// rather than a calendar. The form has a fixed single border and no minimize or maximize box.
	/// The Load and FormClosing handlers are attached only at the end, so they run after this
	/// setup.
	/// </summary>
	private void InitializeComponent()
	{
		periodCheckBox1 = new System.Windows.Forms.CheckBox();
		endTimePicker1 = new System.Windows.Forms.DateTimePicker();
		toLabel1 = new System.Windows.Forms.Label();
		toLabel2 = new System.Windows.Forms.Label();
		endTimePicker2 = new System.Windows.Forms.DateTimePicker();
		startTimePicker2 = new System.Windows.Forms.DateTimePicker();
		periodCheckBox2 = new System.Windows.Forms.CheckBox();
		toLabel3 = new System.Windows.Forms.Label();
		endTimePicker3 = new System.Windows.Forms.DateTimePicker();
		startTimePicker3 = new System.Windows.Forms.DateTimePicker();
		periodCheckBox3 = new System.Windows.Forms.CheckBox();
		toLabel4 = new System.Windows.Forms.Label();
		endTimePicker4 = new System.Windows.Forms.DateTimePicker();
		startTimePicker4 = new System.Windows.Forms.DateTimePicker();
		periodCheckBox4 = new System.Windows.Forms.CheckBox();
		toLabel5 = new System.Windows.Forms.Label();
		endTimePicker5 = new System.Windows.Forms.DateTimePicker();
		startTimePicker5 = new System.Windows.Forms.DateTimePicker();
		periodCheckBox5 = new System.Windows.Forms.CheckBox();
		toLabel6 = new System.Windows.Forms.Label();
		endTimePicker6 = new System.Windows.Forms.DateTimePicker();
		startTimePicker6 = new System.Windows.Forms.DateTimePicker();
		periodCheckBox6 = new System.Windows.Forms.CheckBox();
		toLabel7 = new System.Windows.Forms.Label();
		endTimePicker7 = new System.Windows.Forms.DateTimePicker();
		startTimePicker7 = new System.Windows.Forms.DateTimePicker();
		periodCheckBox7 = new System.Windows.Forms.CheckBox();
		toLabel8 = new System.Windows.Forms.Label();
		endTimePicker8 = new System.Windows.Forms.DateTimePicker();
		startTimePicker8 = new System.Windows.Forms.DateTimePicker();
		periodCheckBox8 = new System.Windows.Forms.CheckBox();
		toLabel9 = new System.Windows.Forms.Label();
		endTimePicker9 = new System.Windows.Forms.DateTimePicker();
		startTimePicker9 = new System.Windows.Forms.DateTimePicker();
		periodCheckBox9 = new System.Windows.Forms.CheckBox();
		toLabel10 = new System.Windows.Forms.Label();
		endTimePicker10 = new System.Windows.Forms.DateTimePicker();
		startTimePicker10 = new System.Windows.Forms.DateTimePicker();
		periodCheckBox10 = new System.Windows.Forms.CheckBox();
		startTimePicker1 = new System.Windows.Forms.DateTimePicker();
		titleLabel = new System.Windows.Forms.Label();
		SuspendLayout();
		periodCheckBox1.AutoSize = true;
		periodCheckBox1.Location = new System.Drawing.Point(10, 45);
		periodCheckBox1.Name = StringDecoder.Decode("Ĵĕķ");
		periodCheckBox1.Size = new System.Drawing.Size(75, 17);
		periodCheckBox1.TabIndex = 0;
		periodCheckBox1.Text = StringDecoder.Decode("Ĺķ");
		periodCheckBox1.UseVisualStyleBackColor = true;
		endTimePicker1.CustomFormat = StringDecoder.Decode("MŌȹͯѬ");
		endTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		endTimePicker1.Location = new System.Drawing.Point(183, 44);
		endTimePicker1.Name = StringDecoder.Decode("Ļľľŉŉ");
		endTimePicker1.ShowUpDown = true;
		endTimePicker1.Size = new System.Drawing.Size(55, 20);
		endTimePicker1.TabIndex = 2;
		toLabel1.AutoSize = true;
		toLabel1.Location = new System.Drawing.Point(159, 42);
		toLabel1.Name = StringDecoder.Decode("ļĽļŉļ");
		toLabel1.Size = new System.Drawing.Size(19, 13);
		toLabel1.TabIndex = 3;
		toLabel1.Text = StringDecoder.Decode("]Ş");
		toLabel2.AutoSize = true;
		toLabel2.Location = new System.Drawing.Point(159, 77);
		toLabel2.Name = StringDecoder.Decode("ļľļļļ");
		toLabel2.Size = new System.Drawing.Size(19, 13);
		toLabel2.TabIndex = 7;
		toLabel2.Text = StringDecoder.Decode("]Ş");
		endTimePicker2.CustomFormat = StringDecoder.Decode("MŌȹͯѬ");
		endTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		endTimePicker2.Location = new System.Drawing.Point(183, 79);
		endTimePicker2.Name = StringDecoder.Decode("ĸĽĸľĿ");
		endTimePicker2.ShowUpDown = true;
		endTimePicker2.Size = new System.Drawing.Size(55, 20);
		endTimePicker2.TabIndex = 6;
		startTimePicker2.CustomFormat = StringDecoder.Decode("MŌȹͯѬ");
		startTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		startTimePicker2.Location = new System.Drawing.Point(98, 79);
		startTimePicker2.Name = StringDecoder.Decode("ľĸľĺú");
		startTimePicker2.ShowUpDown = true;
		startTimePicker2.Size = new System.Drawing.Size(55, 20);
		startTimePicker2.TabIndex = 5;
		periodCheckBox2.AutoSize = true;
		periodCheckBox2.Location = new System.Drawing.Point(10, 80);
		periodCheckBox2.Name = StringDecoder.Decode("Ĵĕķļ");
		periodCheckBox2.Size = new System.Drawing.Size(75, 17);
		periodCheckBox2.TabIndex = 4;
		periodCheckBox2.Text = StringDecoder.Decode("Ļĺ");
		periodCheckBox2.UseVisualStyleBackColor = true;
		toLabel3.AutoSize = true;
		toLabel3.Location = new System.Drawing.Point(159, 112);
		toLabel3.Name = StringDecoder.Decode("ûļŻļýļ");
		toLabel3.Size = new System.Drawing.Size(19, 13);
		toLabel3.TabIndex = 11;
		toLabel3.Text = StringDecoder.Decode("]Ş");
		endTimePicker3.CustomFormat = StringDecoder.Decode("MŌȹͯѬ");
		endTimePicker3.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		endTimePicker3.Location = new System.Drawing.Point(183, 114);
		endTimePicker3.Name = StringDecoder.Decode("ĿļĿĻľ");
		endTimePicker3.ShowUpDown = true;
		endTimePicker3.Size = new System.Drawing.Size(55, 20);
		endTimePicker3.TabIndex = 10;
		startTimePicker3.CustomFormat = StringDecoder.Decode("MŌȹͯѬ");
		startTimePicker3.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		startTimePicker3.Location = new System.Drawing.Point(98, 114);
		startTimePicker3.Name = StringDecoder.Decode("ĻľĻľŀ");
		startTimePicker3.ShowUpDown = true;
		startTimePicker3.Size = new System.Drawing.Size(55, 20);
		startTimePicker3.TabIndex = 9;
		periodCheckBox3.AutoSize = true;
		periodCheckBox3.Location = new System.Drawing.Point(10, 115);
		periodCheckBox3.Name = StringDecoder.Decode("Ļļĺû");
		periodCheckBox3.Size = new System.Drawing.Size(75, 17);
		periodCheckBox3.TabIndex = 8;
		periodCheckBox3.Text = StringDecoder.Decode("ļļ");
		periodCheckBox3.UseVisualStyleBackColor = true;
		toLabel4.AutoSize = true;
		toLabel4.Location = new System.Drawing.Point(159, 147);
		toLabel4.Name = StringDecoder.Decode("ŵļļŹļ");
		toLabel4.Size = new System.Drawing.Size(19, 13);
		toLabel4.TabIndex = 15;
		toLabel4.Text = StringDecoder.Decode("]Ş");
		endTimePicker4.CustomFormat = StringDecoder.Decode("MŌȹͯѬ");
		endTimePicker4.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		endTimePicker4.Location = new System.Drawing.Point(183, 149);
		endTimePicker4.Name = StringDecoder.Decode("ĽĿļŻľ");
		endTimePicker4.ShowUpDown = true;
		endTimePicker4.Size = new System.Drawing.Size(55, 20);
		endTimePicker4.TabIndex = 14;
		startTimePicker4.CustomFormat = StringDecoder.Decode("MŌȹͯѬ");
		startTimePicker4.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		startTimePicker4.Location = new System.Drawing.Point(98, 149);
		startTimePicker4.Name = StringDecoder.Decode("ŒĽĿļľ");
		startTimePicker4.ShowUpDown = true;
		startTimePicker4.Size = new System.Drawing.Size(55, 20);
		startTimePicker4.TabIndex = 13;
		periodCheckBox4.AutoSize = true;
		periodCheckBox4.Location = new System.Drawing.Point(10, 150);
		periodCheckBox4.Name = StringDecoder.Decode("ŒıĿĺĿļ");
		periodCheckBox4.Size = new System.Drawing.Size(75, 17);
		periodCheckBox4.TabIndex = 12;
		periodCheckBox4.Text = StringDecoder.Decode("ĽľŻļŹļ");
		periodCheckBox4.UseVisualStyleBackColor = true;
		toLabel5.AutoSize = true;
		toLabel5.Location = new System.Drawing.Point(159, 182);
		toLabel5.Name = StringDecoder.Decode("żņŹůļ");
		toLabel5.Size = new System.Drawing.Size(19, 13);
		toLabel5.TabIndex = 19;
		toLabel5.Text = StringDecoder.Decode("]Ş");
		endTimePicker5.CustomFormat = StringDecoder.Decode("MŌȹͯѬ");
		endTimePicker5.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		endTimePicker5.Location = new System.Drawing.Point(183, 184);
		endTimePicker5.Name = StringDecoder.Decode("ĸĽļŻľ");
		endTimePicker5.ShowUpDown = true;
		endTimePicker5.Size = new System.Drawing.Size(55, 20);
		endTimePicker5.TabIndex = 18;
		startTimePicker5.CustomFormat = StringDecoder.Decode("MŌȹͯѬ");
		startTimePicker5.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		startTimePicker5.Location = new System.Drawing.Point(98, 184);
		startTimePicker5.Name = StringDecoder.Decode("ĸĽĺľľ");
		startTimePicker5.ShowUpDown = true;
		startTimePicker5.Size = new System.Drawing.Size(55, 20);
		startTimePicker5.TabIndex = 17;
		periodCheckBox5.AutoSize = true;
		periodCheckBox5.Location = new System.Drawing.Point(10, 185);
		periodCheckBox5.Name = StringDecoder.Decode("ĸıĿļĿļ");
		periodCheckBox5.Size = new System.Drawing.Size(75, 17);
		periodCheckBox5.TabIndex = 16;
		periodCheckBox5.Text = StringDecoder.Decode("ĽĻŻļŹļ");
		periodCheckBox5.UseVisualStyleBackColor = true;
		toLabel6.AutoSize = true;
		toLabel6.Location = new System.Drawing.Point(159, 217);
		toLabel6.Name = StringDecoder.Decode("ÔőŹŷļ");
		toLabel6.Size = new System.Drawing.Size(19, 13);
		toLabel6.TabIndex = 23;
		toLabel6.Text = StringDecoder.Decode("]Ş");
		endTimePicker6.CustomFormat = StringDecoder.Decode("MŌȹͯѬ");
		endTimePicker6.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		endTimePicker6.Location = new System.Drawing.Point(183, 219);
		endTimePicker6.Name = StringDecoder.Decode("ĽĽļŻļ");
		endTimePicker6.ShowUpDown = true;
		endTimePicker6.Size = new System.Drawing.Size(55, 20);
		endTimePicker6.TabIndex = 22;
		startTimePicker6.CustomFormat = StringDecoder.Decode("MŌȹͯѬ");
		startTimePicker6.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		startTimePicker6.Location = new System.Drawing.Point(98, 219);
		startTimePicker6.Name = StringDecoder.Decode("ĽľĺļĿ");
		startTimePicker6.ShowUpDown = true;
		startTimePicker6.Size = new System.Drawing.Size(55, 20);
		startTimePicker6.TabIndex = 21;
		periodCheckBox6.AutoSize = true;
		periodCheckBox6.Location = new System.Drawing.Point(10, 220);
		periodCheckBox6.Name = StringDecoder.Decode("ÔľŹľļ");
		periodCheckBox6.Size = new System.Drawing.Size(75, 17);
		periodCheckBox6.TabIndex = 20;
		periodCheckBox6.Text = StringDecoder.Decode("ľļľļļ");
		periodCheckBox6.UseVisualStyleBackColor = true;
		toLabel7.AutoSize = true;
		toLabel7.Location = new System.Drawing.Point(159, 252);
		toLabel7.Name = StringDecoder.Decode("ĽņĺļŻ");
		toLabel7.Size = new System.Drawing.Size(19, 13);
		toLabel7.TabIndex = 27;
		toLabel7.Text = StringDecoder.Decode("]Ş");
		endTimePicker7.CustomFormat = StringDecoder.Decode("MŌȹͯѬ");
		endTimePicker7.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		endTimePicker7.Location = new System.Drawing.Point(183, 254);
		endTimePicker7.Name = StringDecoder.Decode("ļľŹľļ");
		endTimePicker7.ShowUpDown = true;
		endTimePicker7.Size = new System.Drawing.Size(55, 20);
		endTimePicker7.TabIndex = 26;
		startTimePicker7.CustomFormat = StringDecoder.Decode("MŌȹͯѬ");
		startTimePicker7.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		startTimePicker7.Location = new System.Drawing.Point(98, 254);
		startTimePicker7.Name = StringDecoder.Decode("ŀļŹľļ");
		startTimePicker7.ShowUpDown = true;
		startTimePicker7.Size = new System.Drawing.Size(55, 20);
		startTimePicker7.TabIndex = 25;
		periodCheckBox7.AutoSize = true;
		periodCheckBox7.Location = new System.Drawing.Point(10, 255);
		periodCheckBox7.Name = StringDecoder.Decode("ĽļĿľļ");
		periodCheckBox7.Size = new System.Drawing.Size(75, 17);
		periodCheckBox7.TabIndex = 24;
		periodCheckBox7.Text = StringDecoder.Decode("ĽľŻļľ");
		periodCheckBox7.UseVisualStyleBackColor = true;
		toLabel8.AutoSize = true;
		toLabel8.Location = new System.Drawing.Point(159, 287);
		toLabel8.Name = StringDecoder.Decode("Ļľļļļ");
		toLabel8.Size = new System.Drawing.Size(19, 13);
		toLabel8.TabIndex = 31;
		toLabel8.Text = StringDecoder.Decode("]Ş");
		endTimePicker8.CustomFormat = StringDecoder.Decode("MŌȹͯѬ");
		endTimePicker8.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		endTimePicker8.Location = new System.Drawing.Point(183, 289);
		endTimePicker8.Name = StringDecoder.Decode("ŹľļľĻ");
		endTimePicker8.ShowUpDown = true;
		endTimePicker8.Size = new System.Drawing.Size(55, 20);
		endTimePicker8.TabIndex = 30;
		startTimePicker8.CustomFormat = StringDecoder.Decode("MŌȹͯѬ");
		startTimePicker8.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		startTimePicker8.Location = new System.Drawing.Point(98, 289);
		startTimePicker8.Name = StringDecoder.Decode("ľĹļľĻ");
		startTimePicker8.ShowUpDown = true;
		startTimePicker8.Size = new System.Drawing.Size(55, 20);
		startTimePicker8.TabIndex = 29;
		periodCheckBox8.AutoSize = true;
		periodCheckBox8.Location = new System.Drawing.Point(10, 290);
		periodCheckBox8.Name = StringDecoder.Decode("ŀļıľĻ");
		periodCheckBox8.Size = new System.Drawing.Size(75, 17);
		periodCheckBox8.TabIndex = 28;
		periodCheckBox8.Text = StringDecoder.Decode("ļľĿļľ");
		periodCheckBox8.UseVisualStyleBackColor = true;
		toLabel9.AutoSize = true;
		toLabel9.Location = new System.Drawing.Point(159, 322);
		toLabel9.Name = StringDecoder.Decode("ļļļļļ");
		toLabel9.Size = new System.Drawing.Size(19, 13);
		toLabel9.TabIndex = 35;
		toLabel9.Text = StringDecoder.Decode("]Ş");
		endTimePicker9.CustomFormat = StringDecoder.Decode("MŌȹͯѬ");
		endTimePicker9.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		endTimePicker9.Location = new System.Drawing.Point(183, 324);
		endTimePicker9.Name = StringDecoder.Decode("ŻļļĿľ");
		endTimePicker9.ShowUpDown = true;
		endTimePicker9.Size = new System.Drawing.Size(55, 20);
		endTimePicker9.TabIndex = 34;
		startTimePicker9.CustomFormat = StringDecoder.Decode("MŌȹͯѬ");
		startTimePicker9.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		startTimePicker9.Location = new System.Drawing.Point(98, 324);
		startTimePicker9.Name = StringDecoder.Decode("ĽľĻļĺ");
		startTimePicker9.ShowUpDown = true;
		startTimePicker9.Size = new System.Drawing.Size(55, 20);
		startTimePicker9.TabIndex = 33;
		periodCheckBox9.AutoSize = true;
		periodCheckBox9.Location = new System.Drawing.Point(10, 325);
		periodCheckBox9.Name = StringDecoder.Decode("ĿûÿÒ");
		periodCheckBox9.Size = new System.Drawing.Size(75, 17);
		periodCheckBox9.TabIndex = 32;
		periodCheckBox9.Text = StringDecoder.Decode("Ļļļ");
		periodCheckBox9.UseVisualStyleBackColor = true;
		toLabel10.AutoSize = true;
		toLabel10.Location = new System.Drawing.Point(159, 357);
		toLabel10.Name = StringDecoder.Decode("ĺľļļļ");
		toLabel10.Size = new System.Drawing.Size(19, 13);
		toLabel10.TabIndex = 39;
		toLabel10.Text = StringDecoder.Decode("]Ş");
		endTimePicker10.CustomFormat = StringDecoder.Decode("MŌȹͯѬ");
		endTimePicker10.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		endTimePicker10.Location = new System.Drawing.Point(183, 359);
		endTimePicker10.Name = StringDecoder.Decode("ĹļľļĿ");
		endTimePicker10.ShowUpDown = true;
		endTimePicker10.Size = new System.Drawing.Size(55, 20);
		endTimePicker10.TabIndex = 38;
		startTimePicker10.CustomFormat = StringDecoder.Decode("MŌȹͯѬ");
		startTimePicker10.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		startTimePicker10.Location = new System.Drawing.Point(98, 359);
		startTimePicker10.Name = StringDecoder.Decode("ĽļĻĻĻ");
		startTimePicker10.ShowUpDown = true;
		startTimePicker10.Size = new System.Drawing.Size(55, 20);
		startTimePicker10.TabIndex = 37;
		periodCheckBox10.AutoSize = true;
		periodCheckBox10.Location = new System.Drawing.Point(10, 360);
		periodCheckBox10.Name = StringDecoder.Decode("Ļĺĺļľļļ");
		periodCheckBox10.Size = new System.Drawing.Size(81, 17);
		periodCheckBox10.TabIndex = 36;
		periodCheckBox10.Text = StringDecoder.Decode("ŀĿŶľŀļĿ");
		periodCheckBox10.UseVisualStyleBackColor = true;
		startTimePicker1.CustomFormat = StringDecoder.Decode("MŌȹͯѬ");
		startTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		startTimePicker1.Location = new System.Drawing.Point(98, 44);
		startTimePicker1.Name = StringDecoder.Decode("ŒļľĿĹ");
		startTimePicker1.ShowUpDown = true;
		startTimePicker1.Size = new System.Drawing.Size(55, 20);
		startTimePicker1.TabIndex = 40;
		titleLabel.AutoSize = true;
		titleLabel.Font = new System.Drawing.Font(StringDecoder.Decode("ļļļŹļ"), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
		titleLabel.Location = new System.Drawing.Point(124, 14);
		titleLabel.Name = StringDecoder.Decode("ľĻľļļ");
		titleLabel.Size = new System.Drawing.Size(87, 13);
		titleLabel.TabIndex = 41;
		titleLabel.Text = StringDecoder.Decode("ĽŹļĹŹļŶŲŲļļŻļ");
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(250, 391);
		base.Controls.Add(titleLabel);
		base.Controls.Add(startTimePicker1);
		base.Controls.Add(toLabel10);
		base.Controls.Add(endTimePicker10);
		base.Controls.Add(startTimePicker10);
		base.Controls.Add(periodCheckBox10);
		base.Controls.Add(toLabel9);
		base.Controls.Add(endTimePicker9);
		base.Controls.Add(startTimePicker9);
		base.Controls.Add(periodCheckBox9);
		base.Controls.Add(toLabel8);
		base.Controls.Add(endTimePicker8);
		base.Controls.Add(startTimePicker8);
		base.Controls.Add(periodCheckBox8);
		base.Controls.Add(toLabel7);
		base.Controls.Add(endTimePicker7);
		base.Controls.Add(startTimePicker7);
		base.Controls.Add(periodCheckBox7);
		base.Controls.Add(toLabel6);
		base.Controls.Add(endTimePicker6);
		base.Controls.Add(startTimePicker6);
		base.Controls.Add(periodCheckBox6);
		base.Controls.Add(toLabel5);
		base.Controls.Add(endTimePicker5);
		base.Controls.Add(startTimePicker5);
		base.Controls.Add(periodCheckBox5);
		base.Controls.Add(toLabel4);
		base.Controls.Add(endTimePicker4);
		base.Controls.Add(startTimePicker4);
		base.Controls.Add(periodCheckBox4);
		base.Controls.Add(toLabel3);
		base.Controls.Add(endTimePicker3);
		base.Controls.Add(startTimePicker3);
		base.Controls.Add(periodCheckBox3);
		base.Controls.Add(toLabel2);
		base.Controls.Add(endTimePicker2);
		base.Controls.Add(startTimePicker2);
		base.Controls.Add(periodCheckBox2);
		base.Controls.Add(toLabel1);
		base.Controls.Add(endTimePicker1);
		base.Controls.Add(periodCheckBox1);
		base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = StringDecoder.Decode("Ļľļļļ");
		base.ShowIcon = false;
		Text = StringDecoder.Decode("Ļľļļļ");
		base.FormClosing += new System.Windows.Forms.FormClosingEventHandler(TimeWindowsForm_FormClosing);
		base.Load += new System.EventHandler(TimeWindowsForm_Load);
		ResumeLayout(false);
		PerformLayout();
	}
}
