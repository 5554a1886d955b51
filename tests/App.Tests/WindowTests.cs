/*
 * Exercises the main trading form and its dialogs through the Ui helper, which runs code on the
 * form's thread, looks up controls by name and waits for conditions. Tests set state on Ui.Form,
 * drive a button or handler, then check the result. Dialog controls the form does not expose are
 * read through Field. Time windows are handled as minutes after midnight, so 9 * 60 + 30 is 570
 * for 09:30.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using App.Monitoring;
using Xunit;

namespace App.Tests;

public class WindowTests
{
    /// <summary>
    /// Reads an instance field by name whatever its access, then casts it to T, so a test can reach
    /// a dialog's private controls.
    /// </summary>
    static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);

    [Fact]
    public void TimeWindowsDialogShowsTheMainFormsWindowsAndStoresThemBack()
    {
        Ui.Run(() =>
        {
            Ui.Form.TimeWindow3Enabled = true;
            Ui.Form.TimeWindow3Start = 9 * 60 + 30;
            Ui.Form.TimeWindow3End = 10 * 60 + 45;
            Ui.Form.TimeWindow10Enabled = false;
        });
        var dialog = Ui.Get<TimeWindowsForm>("TimeWindowsDialog");
        // The click is queued with BeginInvoke rather than run through Ui.Run, so the test thread
        // does not wait on the click and can go on to poll for the dialog.
        Ui.Form.BeginInvoke(new Action(() => Ui.Get<Button>("OptionsButton").PerformClick()));
        Ui.WaitFor(() => dialog.Visible);
        Ui.Run(() =>
        {
            // The dialog must show the form's stored windows: window 3 is enabled with 570 and 645
            // shown as 09:30 and 10:45, and window 10 is unchecked.
            Assert.True(Field<CheckBox>(dialog, "periodCheckBox3").Checked);
            Assert.False(Field<CheckBox>(dialog, "periodCheckBox10").Checked);
            Assert.Equal("09:30", Field<DateTimePicker>(dialog, "startTimePicker3").Value.ToString("HH:mm"));
            Assert.Equal("10:45", Field<DateTimePicker>(dialog, "endTimePicker3").Value.ToString("HH:mm"));
            Field<CheckBox>(dialog, "periodCheckBox10").Checked = true;
            Field<DateTimePicker>(dialog, "endTimePicker10").Value = new DateTime(2000, 1, 1, 23, 15, 0);
            dialog.Close();
        });
        // Edits are written back to the form only once the dialog closes, so the checks wait for
        // it to hide. Window 3's start must survive unchanged, and the new end 23:15 must read
        // back as 1395.
        Ui.WaitFor(() => !dialog.Visible);
        Assert.True(Ui.Form.TimeWindow10Enabled);
        Assert.Equal(23 * 60 + 15, Ui.Form.TimeWindow10End);
        Assert.Equal(9 * 60 + 30, Ui.Form.TimeWindow3Start);
    }

    [Fact]
    public void IsInTimeWindowOnlyInsideAnEnabledWindow()
    {
        Ui.Run(() =>
        {
            TradingForm form = Ui.Form;
            // Current UTC minute of the day: seconds since 1970 modulo 86400, divided by 60. For
            // 12:34:56 that is 45296 seconds, giving minute 754.
            int minute = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds % 86400 / 60;
            form.TimeWindow1Enabled = form.TimeWindow2Enabled = form.TimeWindow3Enabled = form.TimeWindow4Enabled = form.TimeWindow5Enabled = false;
            form.TimeWindow6Enabled = form.TimeWindow7Enabled = form.TimeWindow8Enabled = form.TimeWindow9Enabled = form.TimeWindow10Enabled = false;
            // Window 6 spans five minutes either side of now but counts only while enabled. Moving
            // its start two minutes ahead puts the current minute outside it.
            form.TimeWindow6Start = minute - 5;
            form.TimeWindow6End = minute + 5;
            Assert.False(form.IsInTimeWindow());
            form.TimeWindow6Enabled = true;
            Assert.True(form.IsInTimeWindow());
            form.TimeWindow6Start = minute + 2;
            Assert.False(form.IsInTimeWindow());
            form.TimeWindow6Enabled = false;
        });
    }

    [Fact]
    public void DateRangeButtonZeroesTheTotalsAndAProfitTableFillsTheStatistics()
    {
        StatisticsForm dialog = Ui.Form.RangeForm;
        Ui.Run(() =>
        {
            Ui.Form.StatsProfit = 7.5;
            Ui.Form.StatsTradeCount = 4;
            Ui.Form.StatsWonCount = 3;
            Ui.Form.StatsLostCount = 1;
        });
        Ui.Form.BeginInvoke(new Action(() => Ui.Get<Button>("DateRangeButton").PerformClick()));
        Ui.WaitFor(() => dialog.Visible);
        // The show button must zero the running totals before the profit table is fed in.
        Ui.Run(() => Field<Button>(dialog, "showButton").PerformClick());
        Assert.Equal(0.0, Ui.Form.StatsProfit);
        Assert.Equal(0, Ui.Form.StatsTradeCount + Ui.Form.StatsWonCount + Ui.Form.StatsLostCount);
        // Profits are sell minus buy: 9.5, -10 and 4. That gives a total of 3.5 with two wins and
        // one loss.
        Ui.Feed("OnSocketMessageReceived", "{\"echo_req\":{\"profit_table\":1,\"req_id\":1},\"msg_type\":\"profit_table\",\"profit_table\":{\"count\":3,\"transactions\":["
            + "{\"app_id\":1,\"buy_price\":10,\"sell_price\":19.5,\"purchase_time\":1700000000},"
            + "{\"app_id\":1,\"buy_price\":10,\"sell_price\":0,\"purchase_time\":1700000100},"
            + "{\"app_id\":1,\"buy_price\":5,\"sell_price\":9,\"purchase_time\":1700000200}]}}");
        Ui.Run(() =>
        {
            string format = StringDecoder.Decode("1");
            Assert.Equal(3.5.ToString("C2"), dialog.ProfitValue.Text);
            Assert.Equal(3.ToString(format), dialog.TradesValue.Text);
            Assert.Equal(2.ToString(format), dialog.WonValue.Text);
            Assert.Equal(1.ToString(format), dialog.LostValue.Text);
            // Two wins in three trades is shown as 66 in the same format as the counts.
            Assert.Equal(66.0.ToString(format), dialog.WinPercentValue.Text);
            dialog.Close();
        });
    }

    [Fact]
    public void GridsSortTheirIdsAsNumbersSelectOnRightClickAndTheMenuClearsTheClientGrid()
    {
        Ui.Run(() =>
        {
            DataGridView grid = Ui.Form.ContractsGrid;
            grid.Rows.Clear();
            foreach (string id in new[] { "100", "9", "25" })
            {
                grid.Rows.Add("1", id);
            }
            // Ordered as text the ids would read 100, 25, 9. The assertion needs numeric order: 9,
            // 25, 100.
            grid.Sort(grid.Columns[1], System.ComponentModel.ListSortDirection.Ascending);
            Assert.Equal(new[] { "9", "25", "100" }, new[] { grid[1, 0].Value, grid[1, 1].Value, grid[1, 2].Value });
            // The arguments are column 1 and row 2. A right-click must make that cell current, not
            // just open a menu.
            Ui.Call(grid, "OnCellMouseDown", new DataGridViewCellMouseEventArgs(1, 2, 1, 1, new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0)));
            Assert.Same(grid[1, 2], grid.CurrentCell);
            grid.Rows.Clear();

            DataGridView pairs = Ui.Form.PairsGrid;
            pairs.Rows.Add("1", "42");
            pairs.Rows.Add("2", "43");
            Ui.Call(pairs, "OnCellMouseDown", new DataGridViewCellMouseEventArgs(1, 1, 1, 1, new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0)));
            Assert.Same(pairs[1, 1], pairs.CurrentCell);
            // The first item of the pairs grid's context menu removes every row.
            pairs.ContextMenuStrip.Items[0].PerformClick();
            Assert.Equal(0, pairs.RowCount);
        });
    }

    [Fact]
    public void StakeBoxTakesOnlyANumber()
    {
        Ui.Run(() =>
        {
            var box = Ui.Get<TextBox>("ManualStakeBox");
            box.Text = "12";
            // With the caret after "12", a digit is accepted and a letter is refused by marking
            // the key press handled.
            box.SelectionStart = 2;
            bool Refused(char key)
            {
                var press = new KeyPressEventArgs(key);
                Ui.Call(box, "OnKeyPress", press);
                return press.Handled;
            }
            Assert.True(Refused('a'));
            Assert.False(Refused('5'));
            // A comma is rewritten to a period and let through, so either decimal key works.
            var comma = new KeyPressEventArgs(',');
            Ui.Call(box, "OnKeyPress", comma);
            Assert.Equal('.', comma.KeyChar);
            Assert.False(comma.Handled);
            box.Text = "1.5";
            // A second decimal point is refused once the text already holds one.
            Assert.True(Refused('.'));
            box.SelectionStart = 0;
            // A point is also refused in an empty box with the caret at the start.
            box.Text = "";
            Assert.True(Refused('.'));
        });
    }

    [Fact]
    public void EachComboEnablesItsOwnControls()
    {
        Ui.Run(() =>
        {
            var modes = Ui.Get<ComboBox>("ModeCombo");
            // Index 1 of ModeCombo enables the percentage stake and disables the manual stake box.
            // Index 0 does the reverse.
            modes.SelectedIndex = 1;
            Assert.True(Ui.Get<NumericUpDown>("StakePercentUpDown").Enabled);
            Assert.False(Ui.Get<TextBox>("ManualStakeBox").Enabled);
            modes.SelectedIndex = 0;
            Assert.False(Ui.Get<NumericUpDown>("StakePercentUpDown").Enabled);
            Assert.True(Ui.Get<TextBox>("ManualStakeBox").Enabled);
            var limits = Ui.Get<ComboBox>("ModeSelector");
            // Index 1 of ModeSelector enables the limit, take-profit and title controls together.
            // Index 0 disables all three.
            limits.SelectedIndex = 1;
            Assert.True(Ui.Get<NumericUpDown>("LimitUpDown").Enabled && Ui.Get<NumericUpDown>("TakeProfitUpDown").Enabled && Ui.Get<Label>("TitleLabel").Enabled);
            limits.SelectedIndex = 0;
            Assert.False(Ui.Get<NumericUpDown>("LimitUpDown").Enabled || Ui.Get<NumericUpDown>("TakeProfitUpDown").Enabled || Ui.Get<Label>("TitleLabel").Enabled);
        });
    }
}
