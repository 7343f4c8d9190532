/*
 * Checks the main window's state right after construction, before any connection, and that
 * VisaIO.Open fails with a plain Exception and a fixed message when nothing answers at the
 * address.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace Keysight.ObtQuickTest.UnitTests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensNotConnectedWithTheSavedAddress()
        {
            using (FormMainTest form = new FormMainTest())
            {
                Assert.EndsWith("- [Not Connected]", form.Text);
                Assert.Equal(Properties.Settings.Default.LastAddress, Ui.Get<ToolStripTextBox>(form, "toolStripTextBoxAddress").Text);
                Assert.Equal("TRX Auto", Ui.Get<ToolStripComboBox>(form, "toolStripComboBoxTRX").Text);
                Assert.False(Ui.Get<Panel>(form, "panelTestRun").Enabled);
            }
        }

        [Fact]
        public void OpeningWithNothingListeningGivesInstrumentNotFound()
        {
            // Assert.Throws matches the exact Exception type, so a subclass thrown by Open would
            // fail this fact.
            Exception e = Assert.Throws<Exception>(() => new VisaIO().Open("TCPIP0::localhost::inst0::INSTR"));
            Assert.Equal("Instrument not found", e.Message);
        }
    }
}
