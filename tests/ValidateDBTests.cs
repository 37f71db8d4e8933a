/*
 * Drives the ValidateDB dialog through its repair button and checks what it prints, how many
 * message boxes appear and whether it stays visible. ClickRepair shows the dialog non-modally,
 * selects a radio button and clicks the button while capturing Console output. Meanwhile a timer
 * closes every other open form. Each test then asserts on the returned dialog, the box count and
 * the captured text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MiniSqlQuery;
using Xunit;

public class ValidateDBTests {
    // Shows the dialog, checks one option and clicks "Correggi"; a timer closes and counts each message box.
    static ValidateDB ClickRepair(string connectionString, string option, out int messageBoxes, out string output) {
        var dialog = new ValidateDB(connectionString);
        dialog.Show();
        ((RadioButton)dialog.Controls.Find(option, true)[0]).Checked = true;
        // A box that is still open on a later tick fails Add, so it is neither closed again nor
        // counted twice.
        var boxes = new HashSet<Form>();
        var console = Console.Out;
        var captured = new StringWriter();
        // The timer fires on the UI thread, so its ticks only run while a message box's modal loop
        // is pumping messages.
        using (var timer = new Timer { Interval = 50 }) {
            timer.Tick += (sender, e) => {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(form => form != dialog).ToList()) {
                    if (boxes.Add(box)) {
                        box.Close();
                    }
                }
            };
            timer.Start();
            Console.SetOut(captured);
            try {
                ((Button)dialog.Controls.Find("btnRepair", true)[0]).PerformClick();
            } finally {
                // Restored in finally so a throwing click cannot leave Console redirected for
                // later tests.
                Console.SetOut(console);
            }
        }
        messageBoxes = boxes.Count;
        output = captured.ToString();
        return dialog;
    }

    [Theory]
    [InlineData("rdbDeleteCorruptedRows", "DeleteCorruptedRows")]
    [InlineData("rdbRecoverAllOrFail", "RecoverAllOrFail")]
    [InlineData("rdbRecoverAllPossibleRows", "RecoverAllPossibleRows")]
    public void RepairsTheFileWithTheCheckedOptionAndHides(string option, string repairOption) {
        // GetTempFileName creates an empty file, so Data Source names an existing path; the
        // finally block deletes it.
        string file = Path.GetTempFileName();
        try {
            int messageBoxes;
            string output;
            using (var dialog = ClickRepair("Data Source=" + file, option, out messageBoxes, out output)) {
                Assert.Equal(repairOption + ": " + file + Environment.NewLine, output);
                Assert.Equal(1, messageBoxes);
                Assert.False(dialog.Visible);
            }
        } finally {
            File.Delete(file);
        }
    }

    [Fact]
    public void MissingFileShowsTheErrorAndEmptyConnectionStringDoesNothing() {
        int messageBoxes;
        string output;
        // A fresh Guid name makes the file absent, which should give one error box, no output and
        // a dialog that stays usable.
        string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sdf");
        using (var dialog = ClickRepair("Data Source=" + missing, "rdbDeleteCorruptedRows", out messageBoxes, out output)) {
            Assert.Equal(1, messageBoxes);
            Assert.Equal("", output);
            Assert.True(dialog.Visible);
            Assert.True(dialog.Controls.Find("grpRepair", true)[0].Enabled);
        }
        // An empty connection string should produce no message box at all.
        using (var dialog = ClickRepair("", "rdbDeleteCorruptedRows", out messageBoxes, out output)) {
            Assert.Equal(0, messageBoxes);
            Assert.True(dialog.Visible);
        }
    }
}
