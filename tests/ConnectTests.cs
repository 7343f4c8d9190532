/*
 * Drives the main window's connect, TRX choice, alternate-port, align and closing handlers against
 * TrxStandIn modules, and checks the title, panel state, TRX check boxes, RF connection rows and
 * the message texts shown. Most tests create an Instrument, open a form, act on it, call the
 * closing handler with null arguments and stop the instrument at the end. The saved address
 * matters across tests: the last address-saving step leaves "localhost", which the connect test
 * expects in the title. The theory at the end skips the form and reads pretest information from
 * one module through VisaIO.
 */
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using TrxStandIn;
using Xunit;

namespace Keysight.ObtQuickTest.UnitTests
{
    public class ConnectTests
    {
        /// <summary>
        /// Expected text of a connection row for a connected TRX with the alternate port set off;
        /// HalfDuplex is the text with it on.
        /// </summary>
        const string Rfio12 = "Connect the loopback cable from RFIO1 to RFIO2";
        const string HalfDuplex = "Connect the loopback cable from RF3 I|0 to RF4 I|0 (Half duplex ports)";

        /// <summary>
        /// Second column of the first four rows of listViewRFConnections, one row per TRX; a TRX
        /// that is not connected shows "-".
        /// </summary>
        static string[] Rows(FormMainTest form)
        {
            ListView list = Ui.Get<ListView>(form, "listViewRFConnections");
            string[] rows = new string[4];
            for (int i = 0; i < 4; i++)
                rows[i] = list.Items[i].SubItems[1].Text;
            return rows;
        }

        static CheckBox TrxBox(FormMainTest form, int trx)
        {
            return Ui.Get<CheckBox>(form, "checkBoxTestTrx" + trx);
        }

        [Fact]
        public void AutoConnectOpensEveryModuleThatAnswers()
        {
            Instrument standIn = Ui.StandIn();
            using (FormMainTest form = new FormMainTest())
            {
                // A successful connect produces no message text at all, so any box fails the test.
                Assert.Empty(Ui.Boxes(() => Ui.Click(form, "toolStripButtonConnect_Click")));
                Assert.EndsWith("- [Connected localhost]", form.Text);
                Assert.True(Ui.Get<Panel>(form, "panelTestRun").Enabled);
                for (int trx = 1; trx <= 4; trx++)
                {
                    // Only the first two TRX boxes end up enabled and checked, and rows 3 and 4
                    // stay "-", matching two modules answering.
                    Assert.Equal(trx <= 2, TrxBox(form, trx).Enabled);
                    Assert.Equal(trx <= 2, TrxBox(form, trx).Checked);
                }
                Assert.Equal(new[] { Rfio12, Rfio12, "-", "-" }, Rows(form));
                Ui.Call(form, "FormMainTest_FormClosing", null, null);
            }
            standIn.Stop();
        }

        [Fact]
        public void ConnectReportsWhatCouldNotBeOpenedOrRead()
        {
            using (FormMainTest form = new FormMainTest())
            {
                ToolStripComboBox trxChoice = Ui.Get<ToolStripComboBox>(form, "toolStripComboBoxTRX");
                // With nothing listening, choice 1 fails on TRX1; with the instrument running,
                // choice 3 fails only on TRX3 while TRX2 stays checked, so the modules that answer
                // are still opened.
                trxChoice.SelectedIndex = 1;
                Assert.Equal(new[] { "Error making connection(s): Failed to connect to TRX1: Instrument not found\n" },
                    Ui.Boxes(() => Ui.Click(form, "toolStripButtonConnect_Click")));
                Assert.EndsWith("- [Not Connected]", form.Text);

                Instrument standIn = Ui.StandIn();
                trxChoice.SelectedIndex = 3;
                Assert.Equal(new[] { "Error making connection(s): Failed to connect to TRX3: Instrument not found\n" },
                    Ui.Boxes(() => Ui.Click(form, "toolStripButtonConnect_Click")));
                Assert.True(TrxBox(form, 2).Checked);
                standIn.Stop();

                // a module that accepts the connection and then drops it fails the pretest
                TcpListener mute = new TcpListener(IPAddress.Loopback, 5025);
                mute.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                mute.Start();
                // Accepts one connection on TRX1's port and closes it at once, so opening succeeds
                // but the first query fails; only the start of the message is checked because its
                // ending depends on which step noticed the drop.
                mute.BeginAcceptTcpClient(r => mute.EndAcceptTcpClient(r).Close(), null);
                trxChoice.SelectedIndex = 1;
                string box = Assert.Single(Ui.Boxes(() => Ui.Click(form, "toolStripButtonConnect_Click")));
                Assert.StartsWith("Error getting information: Failed to gather pretest information on TRX1: Failed to", box);
                mute.Stop();
                Ui.Call(form, "FormMainTest_FormClosing", null, null);
            }
        }

        [Fact]
        public void ChangingTheTrxChoiceClosesEverySession()
        {
            Instrument standIn = Ui.StandIn();
            using (FormMainTest form = new FormMainTest())
            {
                Ui.Click(form, "toolStripButtonConnect_Click");
                // Changing the TRX choice after connecting must return the form to its unconnected
                // state and close the first session.
                Ui.Get<ToolStripComboBox>(form, "toolStripComboBoxTRX").SelectedIndex = 2;
                Assert.EndsWith("- [Not Connected]", form.Text);
                Assert.False(Ui.Get<Panel>(form, "panelTestRun").Enabled);
                Assert.Equal(new[] { "-", "-", "-", "-" }, Rows(form));
                Assert.False(Ui.Get<VisaIO[]>(form, "m_Trx")[0].IsOpen);
                Assert.False(TrxBox(form, 1).Checked);
            }
            standIn.Stop();
        }

        [Fact]
        public void AlternatePortSetSwitchesEachConnectedRow()
        {
            Instrument standIn = Ui.StandIn();
            using (FormMainTest form = new FormMainTest())
            {
                Ui.Click(form, "toolStripButtonConnect_Click");
                CheckBox alt = Ui.Get<CheckBox>(form, "checkBoxAltPort");
                alt.Checked = true;
                Assert.Equal(new[] { HalfDuplex, HalfDuplex, "-", "-" }, Rows(form));
                alt.Checked = false;
                Assert.Equal(new[] { Rfio12, Rfio12, "-", "-" }, Rows(form));
                Ui.Call(form, "FormMainTest_FormClosing", null, null);
            }
            standIn.Stop();
        }

        [Fact]
        public void AlignReportsEachCheckedTrx()
        {
            Instrument standIn = Ui.StandIn();
            using (FormMainTest form = new FormMainTest())
            {
                Ui.Click(form, "toolStripButtonConnect_Click");
                string box = Assert.Single(Ui.Boxes(() => Ui.Click(form, "buttonAlignAll_Click")));
                Assert.Contains("Align TRX1 succeeded\n", box);
                Assert.Contains("Align TRX2 succeeded\n", box);

                standIn.Stop();
                // After Stop drops every connection, only TRX1 stays checked, so exactly one
                // message is expected; the pattern accepts Read or Write because either step can
                // be the first to see the lost connection.
                TrxBox(form, 2).Checked = false;
                Assert.Matches(@"^Alignment status: Failed to (Read|Write)\. The connection for the given session has been lost\.\n$",
                    Assert.Single(Ui.Boxes(() => Ui.Click(form, "buttonAlignAll_Click"))));
                Ui.Call(form, "FormMainTest_FormClosing", null, null);
            }
        }

        [Fact]
        public void ClosingSavesATypedAddressForTheNextStart()
        {
            using (FormMainTest form = new FormMainTest())
            {
                Ui.Get<ToolStripTextBox>(form, "toolStripTextBoxAddress").Text = "127.0.0.1";
                Ui.Call(form, "FormMainTest_FormClosing", null, null);
            }
            using (FormMainTest form = new FormMainTest())
            {
                Ui.Get<ToolStripTextBox>(form, "toolStripTextBoxAddress").Text = " ";
                Ui.Call(form, "FormMainTest_FormClosing", null, null);
            }
            // Re-reads the stored settings so the check sees what closing persisted, not only the
            // value held in memory.
            Properties.Settings.Default.Reload();
            using (FormMainTest form = new FormMainTest())
            {
                Assert.Equal("127.0.0.1", Ui.Get<ToolStripTextBox>(form, "toolStripTextBoxAddress").Text);
                // Leaves "localhost" saved, the address the connect tests expect in the title.
                Ui.Get<ToolStripTextBox>(form, "toolStripTextBoxAddress").Text = "localhost";
                Ui.Call(form, "FormMainTest_FormClosing", null, null);
            }
        }

        /// <summary>
        /// The cases read as: with 5WC and RFIN, RFIN3_RFOUT4 comes first; without 5WC, RFIO1_RFIO2
        /// is always primary; RFIO3 always puts RFIO3_RFIO4 second; with neither extra port
        /// ("none"), the secondary is still RFIN3_RFOUT4.
        /// </summary>
        [Theory]
        [InlineData("CAL,5WC", "RFIN", TestPorts.RFIN3_RFOUT4, TestPorts.RFIO1_RFIO2)]
        [InlineData("CAL,5WC", "RFIO3", TestPorts.RFIO1_RFIO2, TestPorts.RFIO3_RFIO4)]
        [InlineData("CAL", "RFIN", TestPorts.RFIO1_RFIO2, TestPorts.RFIN3_RFOUT4)]
        [InlineData("CAL", "RFIO3", TestPorts.RFIO1_RFIO2, TestPorts.RFIO3_RFIO4)]
        [InlineData("CAL", "none", TestPorts.RFIO1_RFIO2, TestPorts.RFIN3_RFOUT4)]
        public void PretestChoosesThePortPairsFromTheWlanOptionAndThePorts(string options, string ports, TestPorts primary, TestPorts secondary)
        {
            Instrument standIn = Ui.StandIn(1, options, ports);
            VisaIO dev = new VisaIO();
            // inst0 reaches port 5025.
            dev.Open("TCPIP0::localhost::inst0::INSTR");
            PreTestInfo pre = Tests.GetPreTestInfo(dev);
            dev.Close();
            standIn.Stop();
            Assert.Equal("", pre.RunErrors);
            Assert.Equal(options.Contains("5WC"), pre.HasWLANOpt);
            Assert.Equal(primary, pre.PrimaryTestPort);
            Assert.Equal(secondary, pre.SecondaryTestPort);
        }
    }
}
