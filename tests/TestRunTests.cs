/*
 * Runs the full connect-and-execute flow of FormMainTest against Instrument objects listening on
 * the local address, then checks what each TRX tab shows, what is saved and copied, and how
 * failures appear. TestRun is an xUnit class fixture: its constructor clicks Connect and Execute
 * once, and every TestRunTests fact reads that same finished run. Its Dispose removes the result
 * files, closes the form and then stops the Instrument. TestFailureTests builds its own form and
 * Instrument in each fact, because each fact needs other options, an offset or a culture.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TrxStandIn;
using Xunit;

namespace Keysight.ObtQuickTest.UnitTests
{
    /// <summary>
    /// Connects two stand-in modules and runs Test once for the tests that look at its results.
    /// </summary>
    public sealed class TestRun : IDisposable
    {
        /// <summary>
        /// Field initialisers run before the constructor body, so the Instrument is already
        /// listening when Connect is clicked.
        /// </summary>
        public readonly Instrument StandIn = Ui.StandIn();
        public readonly FormMainTest Form = new FormMainTest();

        public TestRun()
        {
            Ui.Click(Form, "toolStripButtonConnect_Click");
            Ui.Click(Form, "Execute_Click");
        }

        /// <summary>
        /// Reporters are fields named reporterTRX1, reporterTRX2 and so on, read by reflection.
        /// </summary>
        public TestReportControl Reporter(int trx)
        {
            return Ui.Get<TestReportControl>(Form, "reporterTRX" + trx);
        }

        public string ResultFile(int trx)
        {
            ListView header = Ui.Get<ListView>(Reporter(trx), "listViewResultHeader");
            // Header rows are name/value pairs. Single throws unless exactly one row is titled
            // "Result File", and the path is in its second column.
            return header.Items.Cast<ListViewItem>().Single(i => i.Text == "Result File").SubItems[1].Text;
        }

        public void Dispose()
        {
            // The paths are read through the reporters, so the files are deleted while the form
            // still exists; the Instrument is stopped only after the form is gone.
            File.Delete(ResultFile(1));
            File.Delete(ResultFile(2));
            Ui.Call(Form, "FormMainTest_FormClosing", null, null);
            Form.Dispose();
            StandIn.Stop();
        }
    }

    public class TestRunTests : IClassFixture<TestRun>
    {
        readonly TestRun run;

        public TestRunTests(TestRun run)
        {
            this.run = run;
        }

        /// <summary>
        /// Turns each row of the named list into one "cell|cell|..." string, so whole rows compare
        /// as text.
        /// </summary>
        static string[] Rows(TestReportControl reporter, string list)
        {
            ListView lv = Ui.Get<ListView>(reporter, list);
            return Enumerable.Range(0, lv.Items.Count).Select(i => Ui.Row(lv, i)).ToArray();
        }

        [Fact]
        public void TestShowsEachTrxResultsAndSavesThem()
        {
            for (int trx = 1; trx <= 2; trx++)
            {
                string[] header = Rows(run.Reporter(trx), "listViewResultHeader");
                Assert.Equal(new[] { "Instrument IDN", "Trx", "Ports", "Options", "Inst Power up", "Trx Temperature", "Result File" },
                    header.Select(r => r.Split('|')[0]));
                // The value names the module by its serial, SIM0001 or SIM0002, and the last cell
                // is the row's pass flag.
                Assert.Equal(string.Format("Trx|TRX, SIM000{0}|True", trx), header[1]);
                string[] rf = Rows(run.Reporter(trx), "listViewReport");
                // Gives 27 accuracy steps, one more row, and four rows starting with LTE EVM at
                // index 28, for 32 in all.
                Assert.Equal(27 + 1 + 4, rf.Length);
                // Index 18 is the step labelled 19 and the first at 5210 MHz; the label text must
                // match exactly as the form writes it.
                Assert.Equal("Accurracy [19]|5210|-10", string.Join("|", rf[18].Split('|').Take(3)));
                Assert.Equal("LTE EVM", rf[28].Split('|')[0]);
                Assert.All(rf, r => Assert.EndsWith("|True|True", r));
                // ImageIndex 1 marks a passed tab; the failure facts expect 0 after a failed run
                // and -1 when nothing ran.
                Assert.Equal(1, Ui.Get<TabPage[]>(run.Form, "m_ReportTab")[trx - 1].ImageIndex);
                Assert.Equal(string.Format("Trx{0}_SIM000{0}_RFIO1_RFIO2.xml", trx), Path.GetFileName(run.ResultFile(trx)));
                Assert.True(File.Exists(run.ResultFile(trx)));
            }
            // Only two modules were started, so the third reporter has no rows.
            Assert.Empty(Rows(run.Reporter(3), "listViewReport"));
        }

        [Fact]
        public void ViewerShowsTheSavedResultsAndRejectsOtherFiles()
        {
            // Reads the saved XML back; the last of the 27 steps, index 26, is at -60.
            TestResults saved = run.Reporter(1).LoadResult(run.ResultFile(1));
            Assert.Equal(27, saved.PowerAccuracy.Step.Length);
            Assert.Equal(-60, saved.PowerAccuracy.Step[26].Power);
            Assert.Equal("SIM0001", saved.BaselineInfo.TrxSerialNumber);

            using (FormResultViewer viewer = new FormResultViewer(run.ResultFile(1)))
            {
                // Boxes runs Show and collects any message box; an empty list means the viewer
                // loaded without error.
                Assert.Empty(Ui.Boxes(viewer.Show));
                TestReportControl shown = Ui.Get<TestReportControl>(viewer, "reporter1");
                Assert.Equal(Rows(run.Reporter(1), "listViewReport"), Rows(shown, "listViewReport"));
                // Only the value column of the header is compared with the main window.
                Assert.Equal(Rows(run.Reporter(1), "listViewResultHeader").Select(r => r.Split('|')[1]),
                    Rows(shown, "listViewResultHeader").Select(r => r.Split('|')[1]));
                Assert.Equal(string.Format("Test Date: {0}   Test Version: 1.0.0.0", saved.TestDateTime),
                    Ui.Get<TextBox>(viewer, "textBoxResultInfo").Text);
            }

            // A well-formed XML file with another root must produce exactly one box, with an empty
            // caption and the load error text.
            string notResult = Path.GetTempFileName();
            File.WriteAllText(notResult, "<Other />");
            using (FormResultViewer viewer = new FormResultViewer(notResult))
                Assert.StartsWith(": Error loading results: ", Assert.Single(Ui.Boxes(viewer.Show)));
            File.Delete(notResult);
        }

        [Fact]
        public void CopyTakesTheResultsOfTheTabShown()
        {
            // Index 0 of this tab control holds no results, and indexes 1 to 4 show TRX 1 to 4, of
            // which only 1 and 2 have results.
            TabControl tabs = Ui.Get<TabControl>(run.Form, "tabControlValidator");
            for (int trx = 1; trx <= 4; trx++)
            {
                tabs.SelectedIndex = trx;
                Ui.Click(run.Form, "toolStripButtonCopyResults_Click");
                string copied = Clipboard.GetText();
                Assert.StartsWith("Info\tValue\t", copied);
                // Tabs 3 and 4 still copy the "Info\tValue\t" heading, but no serial.
                Assert.Equal(trx <= 2, copied.Contains(string.Format("TRX, SIM000{0}\t", trx)));

                // Clearing the clipboard first proves that Ctrl+C in the report list writes it
                // again, with the same text as the toolbar button.
                Clipboard.Clear();
                Ui.Call(run.Reporter(trx), "listViewReport_KeyDown", null, new KeyEventArgs(Keys.Control | Keys.C));
                Assert.Equal(copied, Clipboard.GetText());
            }
            tabs.SelectedIndex = 0;
            Ui.Click(run.Form, "toolStripButtonCopyResults_Click");
            Assert.Equal("No results selected", Clipboard.GetText());
        }
    }

    public class TestFailureTests
    {
        [Fact]
        public void PowerOffsetBeyondTheLimitFailsTheAccuracyRowsAndTheTab()
        {
            // Starts one module whose readings are 1.0 dB off.
            Instrument standIn = Ui.StandIn(1, "CAL,MSS", "RFIN", 1.0);
            using (FormMainTest form = new FormMainTest())
            {
                Ui.Click(form, "toolStripButtonConnect_Click");
                Ui.Click(form, "Execute_Click");
                TestReportControl reporter = Ui.Get<TestReportControl>(form, "reporterTRX1");
                ListView rf = Ui.Get<ListView>(reporter, "listViewReport");
                for (int i = 0; i < 27; i++)
                {
                    // By the accuracy rule, 1.0 dB high fails the 18 steps below 5210 MHz and
                    // passes from index 18 on; failing rows are red and column 6 holds the pass
                    // text.
                    bool highFrequency = i >= 18;
                    Assert.Equal(highFrequency, rf.Items[i].BackColor != System.Drawing.Color.Red);
                    Assert.Equal(highFrequency.ToString(), rf.Items[i].SubItems[6].Text);
                }
                Assert.Equal(0, Ui.Get<TabPage[]>(form, "m_ReportTab")[0].ImageIndex);
                // Header row 6 is the Result File row; it is deleted so the run leaves no file.
                string file = Ui.Get<ListView>(reporter, "listViewResultHeader").Items[6].SubItems[1].Text;
                File.Delete(file);
                Ui.Call(form, "FormMainTest_FormClosing", null, null);
            }
            standIn.Stop();
        }

        [Fact]
        public void TestUnderADecimalCommaCultureSendsAndReadsDotDecimals()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Setting DefaultThreadCurrentCulture as well covers threads the form starts, not only
            // this one; de-DE uses a comma as its decimal separator.
            Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
            Instrument standIn = Ui.StandIn(1);
            try
            {
                using (FormMainTest form = new FormMainTest())
                {
                    double[] frequencies, corrections;
                    form.LoadCorrectionsFromSetupTab("100", "0.08", out frequencies, out corrections);
                    // "0.08" must come back as 0.08 and not be parsed by de-DE rules.
                    Assert.Equal(0.08, corrections[0]);

                    Ui.Click(form, "toolStripButtonConnect_Click");
                    Ui.Click(form, "Execute_Click");
                    TestReportControl reporter = Ui.Get<TestReportControl>(form, "reporterTRX1");
                    ListView header = Ui.Get<ListView>(reporter, "listViewResultHeader");
                    // The temperature must be read and shown correctly under de-DE.
                    Assert.Equal("Trx Temperature|35 C|True", Ui.Row(header, 5));
                    File.Delete(header.Items[6].SubItems[1].Text);
                    ListView rf = Ui.Get<ListView>(reporter, "listViewReport");
                    Assert.Equal(27 + 1 + 4, rf.Items.Count);
                    Assert.All(rf.Items.Cast<ListViewItem>(), i => Assert.Equal("True", i.SubItems[7].Text));
                    Ui.Call(form, "FormMainTest_FormClosing", null, null);
                }
            }
            finally
            {
                standIn.Stop();
                Thread.CurrentThread.CurrentCulture = culture;
                CultureInfo.DefaultThreadCurrentCulture = null;
            }
        }

        [Fact]
        public void BadLossCorrectionFieldsRunNothing()
        {
            using (FormMainTest form = new FormMainTest())
            {
                // An empty frequency field stops Execute with one error box before any test step
                // runs.
                form.LossFreq.Text = "";
                Assert.StartsWith("Error gathering user test settings: Error gathering user test settings\nUnable to load Corrections, ",
                    Assert.Single(Ui.Boxes(() => Ui.Click(form, "Execute_Click"))));
                // Two frequencies against a different number of corrections gives the exact
                // count-mismatch message.
                form.LossFreq.Text = "100, 500";
                Assert.Equal(new[] { "Error gathering user test settings: Error gathering user test settings\nUnable to load Corrections, Number of Frequencies != Number of Corrections" },
                    Ui.Boxes(() => Ui.Click(form, "Execute_Click")));
                // The tab icon stays at -1 because no test ran.
                Assert.Equal(-1, Ui.Get<TabPage[]>(form, "m_ReportTab")[0].ImageIndex);
            }
        }
    }
}
