/*
 * Connects to up to four transceivers over VISA at the host typed in the toolbar, runs tests or
 * alignments on the checked ones in parallel, and shows each unit's results on its own tab.
 * Connect opens the units the combo box selects, collects pretest information for each, reports
 * failures and writes loopback cabling instructions into the list view. Every per-unit collection
 * (connections, pretest info, connect errors, check boxes, reporters, tabs and list rows) is
 * indexed 0 to MAX_TRX-1, so all of them must keep that length. Test and Align read settings on
 * the UI thread, run the work with Parallel.For, then update controls on the UI thread again.
 */
using System;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Reflection;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Globalization;


namespace Keysight.ObtQuickTest
{
    public partial class FormMainTest : Form
    {
        /// <summary>
        /// Bounds every per-unit loop. It must match the four-element arrays below and the four
        /// rows the designer puts in listViewRFConnections.
        /// </summary>
        const Int32 MAX_TRX = 4;
        /// <summary>
        /// Copied into each connection's TraceOut at open time, so a change affects only
        /// connections opened afterwards.
        /// </summary>
        private Boolean m_TraceScpi = false;
        /// <summary>
        /// Holds the last open error per unit, with empty meaning none. CloseDevice resets it, so
        /// the CloseDevice call inside OpenDevice drops the old message before each new attempt.
        /// </summary>
        private string[] m_connectStatus = new string[] { "", "","","" };

        public FormMainTest()
        {
            InitializeComponent();
            // Test and Align stay unusable until at least one connection succeeds.
            panelTestRun.Enabled = false;
            testVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // These arrays must exist before anything below calls CloseDevice, which indexes them.
            checkBoxTestTrx = new CheckBox[] { this.checkBoxTestTrx1, this.checkBoxTestTrx2, this.checkBoxTestTrx3, this.checkBoxTestTrx4 };
            reporter = new TestReportControl[] { this.reporterTRX1, this.reporterTRX2, this.reporterTRX3, this.reporterTRX4 };
            m_ReportTab = new TabPage[] { this.tabPageTRX1, this.tabPageTRX2, this.tabPageTRX3, this.tabPageTRX4 };
            // Going from no selection to index 0 raises SelectedIndexChanged, whose handler closes
            // every unit, so this line also depends on the arrays built above.
            toolStripComboBoxTRX.SelectedIndex = 0; // force Device Auto
            // Restores the address that FormMainTest_FormClosing saved.
            toolStripTextBoxAddress.Text = Properties.Settings.Default.LastAddress;
            SetTitle(false);
            for(int trx=0; trx<MAX_TRX; trx++)
                CloseDevice(trx);
        }

        /// <summary>
        /// Saves the address only when it is not blank, then closes every unit. Any exception is
        /// swallowed so the form always closes.
        /// </summary>
        private void FormMainTest_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(toolStripTextBoxAddress.Text))
                {
                    Properties.Settings.Default.LastAddress = toolStripTextBoxAddress.Text;
                    Properties.Settings.Default.Save();
                }
                for (Int32 trx = 0; trx < MAX_TRX; trx++)
                    CloseDevice(trx);
            }
            catch
            { }
        }

        private void toolStripButtonConnect_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                for (Int32 trx = 0; trx < MAX_TRX; trx++)
                {
                    // TryOpenTrx decides per unit. Units not selected are closed, which also
                    // clears their earlier results.
                    if (TryOpenTrx(trx))
                        OpenDevice(trx);
                    else
                        CloseDevice(trx);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            bool connectionsMade;
            string openFails;
            string preTestFails;
            CheckOpenStatus(out connectionsMade, out openFails, out preTestFails);
            // The run panel is enabled when any unit opened, even if others failed.
            panelTestRun.Enabled = connectionsMade;
            SetTitle(connectionsMade);
            UpdateRFConnectionInfo();

            // Connection failures are reported only when a specific unit count is chosen. In "TRX
            // Auto" (index 0) every unit is tried and open failures stay silent. When open
            // failures are shown, pretest failures are not.
            if (( ( openFails != "" ) ) && ( toolStripComboBoxTRX.SelectedIndex != 0))
            {
                MessageBox.Show(this, openFails,  "Error making connection(s)", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                if (preTestFails != "")
                    MessageBox.Show(this, preTestFails, "Error getting information", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Any change of unit selection drops all connections, so the user must press Connect
        /// again.
        /// </summary>
        private void toolStripComboBoxTRX_SelectedIndexChanged(object sender, EventArgs e)
        {
            for (Int32 trx=0; trx<MAX_TRX; trx++)
                CloseDevice(trx);
            panelTestRun.Enabled = false;
            SetTitle(false);
        }

        /// <summary>
        /// Index 0 ("TRX Auto") tries all units. Otherwise the selected index equals the unit
        /// count: "TRX 1-2" is index 2, so indices 0 and 1 return true and 2 and 3 return false.
        /// </summary>
        private Boolean TryOpenTrx(Int32 index)
        {
            Int32 numTRX = toolStripComboBoxTRX.SelectedIndex;
            if (numTRX == 0)
                return true;
            return index < numTRX;
        }

        /// <summary>
        /// One VisaIO per unit, reused across reconnects. m_PreTestInfo entries are replaced on
        /// each successful open and cleared by CloseDevice.
        /// </summary>
        VisaIO[] m_Trx = new VisaIO[] { new VisaIO(), new VisaIO(), new VisaIO(), new VisaIO() };
        PreTestInfo[] m_PreTestInfo = new PreTestInfo[] { new PreTestInfo(), new PreTestInfo(), new PreTestInfo(),new PreTestInfo()};

        /// <summary>
        /// The index is zero-based, so TRX1 maps to inst0. For example, "localhost" with index 1
        /// gives "TCPIP0::localhost::inst1::INSTR".
        /// </summary>
        private string GetVisaAddress(int trxIndex)
        {
            return string.Format("TCPIP0::{0}::inst{1}::INSTR", toolStripTextBoxAddress.Text, trxIndex);
        }


        private void OpenDeviceIO(int trxIndex)
        {
            string visaAddr = GetVisaAddress(trxIndex);
            Trace.WriteLine("opening: " + visaAddr);
            m_Trx[trxIndex].Open(visaAddr);
            m_Trx[trxIndex].SetTimeout(100000);
            m_Trx[trxIndex].TraceOut = m_TraceScpi;
        }

        /// <summary>
        /// res becomes true as soon as the IO opens. If GetPreTestInfo then throws, the check box
        /// is still enabled and checked, and the exception message goes into m_connectStatus.
        /// </summary>
        private void OpenDevice(int trxIndex)
        {
            CloseDevice(trxIndex);
            bool res = false;
            try
            {
                OpenDeviceIO(trxIndex);
                res = true;
                m_PreTestInfo[trxIndex] = Tests.GetPreTestInfo(m_Trx[trxIndex]);
            }
            catch(Exception ex)
            {
                m_connectStatus[trxIndex] = ex.Message;
            }

            checkBoxTestTrx[trxIndex].Enabled = res;
            checkBoxTestTrx[trxIndex].Checked = res;
        }

        /// <summary>
        /// Resets every piece of per-unit state and UI, and is also called for units that were
        /// never opened. It writes list row trxIndex, so that row must exist.
        /// </summary>
        private void CloseDevice(int trxIndex)
        {
            m_Trx[trxIndex].Close();
            checkBoxTestTrx[trxIndex].Enabled = false;
            checkBoxTestTrx[trxIndex].Checked = false;
            m_connectStatus[trxIndex] = "";
            reporter[trxIndex].ClearResults();
            m_ReportTab[trxIndex].ImageIndex = -1;
            m_PreTestInfo[trxIndex].Clear();
            listViewRFConnections.Items[trxIndex].SubItems[1].Text = "-";
        }

        /// <summary>
        /// Builds newline-separated messages with 1-based unit numbers. An open unit reports its
        /// pretest RunErrors, while a closed unit reports its stored connect error. A closed unit
        /// with an empty status adds nothing.
        /// </summary>
        private void CheckOpenStatus(out bool anyOpen, out string openFails, out string pretestInfoFails)
        {
            openFails = "";
            pretestInfoFails = "";
            anyOpen = false;
            for (Int32 trx = 0; trx < MAX_TRX; trx++)
            {
                if (m_Trx[trx].IsOpen)
                {
                    anyOpen = true;
                    string trxRunErrors = m_PreTestInfo[trx].RunErrors;
                    if (!String.IsNullOrEmpty(trxRunErrors))
                        pretestInfoFails += string.Format("Failed to gather pretest information on TRX{0}: {1}\n", (trx + 1),trxRunErrors);
                }
                else
                {
                    if (m_connectStatus[trx] != "")
                        openFails += string.Format("Failed to connect to TRX{0}: {1}\n", (trx + 1), m_connectStatus[trx]);
                }
            }
        }


        /// <summary>
        /// Refreshes the instruction text after Connect and whenever the alternate-port box
        /// changes. Port values without a specific sentence fall back to the enum name.
        /// </summary>
        private void UpdateRFConnectionInfo()
        {
            for (int trx = 0; trx < MAX_TRX; trx++)
            {
                if (m_Trx[trx].IsOpen)
                {
                    // The alternate-port box chooses between the two ports from pretest info.
                    // Execute_Click makes the same choice, so the instructions match what is
                    // tested.
                    TestPorts p = (checkBoxAltPort.Checked) ? m_PreTestInfo[trx].SecondaryTestPort : m_PreTestInfo[trx].PrimaryTestPort;
                    string s;
                    if (p == TestPorts.RFIN3_RFOUT4)
                    {
                        s = "Connect the loopback cable from RF3 I|0 to RF4 I|0 (Half duplex ports)";
                    }
                    else
                    {
                        if (p == TestPorts.RFIO1_RFIO2)
                        {
                            s = "Connect the loopback cable from RFIO1 to RFIO2";
                        }
                        else if (p == TestPorts.RFIO3_RFIO4)
                        {
                            s = "Connect the loopback cable from RFIO3 to RFIO4";
                        }
                        else
                        {
                            s = "Connect the loopback cable to " + p.ToString();
                        }
                    }
                    listViewRFConnections.Items[trx].SubItems[1].Text = s;
                }
                else
                {
                    listViewRFConnections.Items[trx].SubItems[1].Text = "-";
                }
            }
        }

        private void SetTitle(Boolean anyConnected)
        {
            string status;
            if (anyConnected)
                status = "Connected " + toolStripTextBoxAddress.Text;
            else
                status = "Not Connected";
            Text = "Keysight OBT Quick Test " + testVersion + " - [" + status + "]";
        }

        String testVersion = "X.X.X.X";

        private CheckBox[] checkBoxTestTrx;
        private TestReportControl[] reporter;
        private TabPage[] m_ReportTab;

        /// <summary>
        /// Clears earlier results, parses the cable corrections once, and stops before any test if
        /// parsing fails. It then tests the checked units concurrently and shows results only for
        /// those units.
        /// </summary>
        private void Execute_Click(object sender, EventArgs e)
        {
            for (int trx = 0; trx < MAX_TRX; trx++)
            {
                reporter[trx].ClearResults();
                m_ReportTab[trx].ImageIndex = -1;
            }

            TestResults[] testResults = new TestResults[] { new TestResults(), new TestResults(), new TestResults(), new TestResults()}; 

            TestData[] testData = new TestData[] { new TestData(), new TestData(), new TestData(), new TestData() };

            // gather info while on the main UI thread
            try
            {
                double[] LossFrq;
                double[] LossPad;
                LoadCorrectionsFromSetupTab(LossFreq.Text, LossCorr.Text, out LossFrq, out LossPad);

                for (Int32 trx = 0; trx < MAX_TRX; trx++)
                {
                    // All four TestData objects share the same two arrays rather than separate
                    // copies.
                    testData[trx].LoopbackCableLossFrequency = LossFrq;
                    testData[trx].LoopbackCableLossCorrection = LossPad;

                    TestPorts p = (checkBoxAltPort.Checked) ? m_PreTestInfo[trx].SecondaryTestPort : m_PreTestInfo[trx].PrimaryTestPort;
                    testData[trx].TestPorts = p;
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, "Error gathering user test settings\n" + exc.Message, "Error gathering user test settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                
                // Parallel.For blocks the UI thread until every checked unit finishes. Each
                // iteration touches only its own testResults and testData entry.
                Parallel.For(0, MAX_TRX, (trx) => 
                {
                    bool doThisTrx = checkBoxTestTrx[trx].Checked;
                    if (doThisTrx)
                    {
                        TestResults testResult = testResults[trx];
                        Tests.DoTrxTest(m_Trx[trx], testData[trx], testResult, testVersion);
                       
                    }
                });
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            // display to user while on the main UI thread
            for (Int32 trx = 0; trx < MAX_TRX; trx++)
            {
                bool doThisTrx = checkBoxTestTrx[trx].Checked;
                if (doThisTrx)
                {
                    TestResults testResult = testResults[trx];
                    reporter[trx].DisplayTestResults(testResult);

                    // A result file is written only after a successful baseline. Image index 1 is
                    // the pass icon and 0 is the fail icon, following the key order in
                    // imageListTestStatus.
                    if (testResult.BaselineInfo.RanOk)
                    {
                        reporter[trx].CreateAndShowResultFile(trx, testResult);
                        m_ReportTab[trx].ImageIndex = (testResult.GetAllPassed()) ? 1 : 0;
                    }
                    else
                    {
                        // baseline failed
                        m_ReportTab[trx].ImageIndex = 0; //fail icon
                    }
                }
            }


        }

        /// <summary>
        /// Runs alignment on the checked units concurrently and shows one combined status message.
        /// If no unit is checked, the message is empty.
        /// </summary>
        private void buttonAlignAll_Click(object sender, EventArgs e)
        {
            string status = ""; 
            object statusLock = new object();
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Parallel.For(0, MAX_TRX, (trx) =>
                {
                    bool doThisTrx = checkBoxTestTrx[trx].Checked;
                    if (doThisTrx)
                    {
                        string error_list = "";
                        string actionName = string.Format("Align TRX{0}", trx + 1);
                        Tests.DoAlignments(m_Trx[trx], actionName, out error_list);
                        // Iterations finish in any order, so the shared string is appended under a
                        // lock and the line order can differ between runs.
                        lock (statusLock)
                        {
                            if (string.IsNullOrEmpty(error_list))
                                status += actionName + " succeeded\n";
                            else
                                status += error_list + "\n";
                        }
                    }
                });
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            // display to user while on the main UI thread
            MessageBox.Show(this, status, "Alignment status", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void toolStripButtonViewResults_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog returns without opening a viewer. The chosen file is passed to
            // FormResultViewer, shown modally.
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                ofd.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
                ofd.FilterIndex = 1;
                ofd.RestoreDirectory = true;
                ofd.CheckFileExists = true;
                if (ofd.ShowDialog() != DialogResult.OK)
                    return;
                using (FormResultViewer frv = new FormResultViewer(ofd.FileName))
                    frv.ShowDialog(this);
            }
        }

        private void toolStripButtonCopyResults_Click(object sender, EventArgs e)
        {
            // Tab 0 is Setup, so tab 1 maps to reporter[0], which is TRX1.
            int index = tabControlValidator.SelectedIndex - 1;
            // Tab 0 is Setup, so tab 1 maps to reporter[0], which is TRX1.
            if ((index >= 0) && (index < MAX_TRX))
            {
                reporter[index].GetAllToClipboard();
            }
            else
            {
                Clipboard.SetText("No results selected");
            }
        }

        /// <summary>
        /// Splits both texts on commas and parses each entry with the invariant culture, so "." is
        /// always the decimal separator. Surrounding spaces are accepted. An empty entry, such as
        /// one left by a trailing comma, fails to parse. The designer's defaults give twelve
        /// frequencies and twelve corrections.
        /// </summary>
        public void LoadCorrectionsFromSetupTab(string freq, string power, out double[] LoopbackCableLossFrequency, out double[] LoopbackCableLossCorrection)
        {
            try
            {
                string[] aFreq = freq.Split(',');
                string[] aPower = power.Split(',');

                // A count mismatch is thrown here and rewrapped below, giving "Unable to load
                // Corrections, Number of Frequencies != Number of Corrections".
                if (aFreq.Length != aPower.Length)
                    throw new Exception("Number of Frequencies != Number of Corrections");

                LoopbackCableLossFrequency = new double[aFreq.Length];
                LoopbackCableLossCorrection = new double[aPower.Length];
                for (int i = 0; i < aFreq.Length; i++)
                {
                    LoopbackCableLossFrequency[i] = Double.Parse(aFreq[i], CultureInfo.InvariantCulture);
                    LoopbackCableLossCorrection[i] = Double.Parse(aPower[i], CultureInfo.InvariantCulture);
                }
            }
            catch (Exception exc)
            {
                throw new Exception("Unable to load Corrections, " + exc.Message);
            }
        }

        /// <summary>
        /// Only the instruction text changes here. The port is read again when Test is pressed.
        /// </summary>
        private void checkBoxAltPort_CheckedChanged(object sender, EventArgs e)
        {
            UpdateRFConnectionInfo();
        }
    }


}
