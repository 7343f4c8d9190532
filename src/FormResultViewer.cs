/*
 * Shows one saved result file in a dialog. The constructor stores the path and puts it in the
 * title, and the Load handler reads, displays and summarizes the file, reporting any failure in a
 * message box instead of throwing.
 */
using System;
using System.Windows.Forms;

namespace Keysight.ObtQuickTest
{
    public partial class FormResultViewer : Form
    {
        private string m_fileName;

        public FormResultViewer(string filename)
        {
            InitializeComponent();
            m_fileName = filename;
            Text = "OBT Quick Test Result Viewer - [" + m_fileName + "]";
        }

        private void FormResultViewer_Load(object sender, EventArgs e)
        {
            try
            {
                TestResults results = reporter1.LoadResult(m_fileName);
                reporter1.DisplayTestResults(results);
                // This must come after DisplayTestResults, which clears the header list; added any
                // earlier, this file-name row would be wiped.
                reporter1.AddfileNameToBaseResultList(m_fileName);
                textBoxResultInfo.Text = string.Format("Test Date: {0}   Test Version: {1}",
                   results.TestDateTime, results.TestCodeVersion);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error loading results: " + ex.Message);
            }
        }
    }
}
