/*
 * Shows a TestResults in two lists, a header list of baseline rows and a report list of RF rows,
 * and moves results to and from XML files. DisplayTestResults refills both lists, and
 * AddfileNameToBaseResultList appends a Result File row to the header list, so that row must be
 * added after a display to survive. Ctrl+C in either list copies both lists as tab-separated text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Keysight.ObtQuickTest
{
    public partial class TestReportControl : UserControl
    {
        public TestReportControl()
        {
            InitializeComponent();
        }

        public void ClearResults()
        {
            listViewResultHeader.Items.Clear();
            listViewResultHeader.Refresh();

            listViewReport.Items.Clear();
            listViewReport.Refresh();
        }

        /// <summary>
        /// Both lists are cleared first, so each call replaces the previous display rather than
        /// adding to it.
        /// </summary>
        public void DisplayTestResults(TestResults results)
        {
            listViewReport.Items.Clear();
            listViewResultHeader.Items.Clear();

            List<FormatedResultRow> headerResults = new List<FormatedResultRow>();
            results.GetAllFormatedHeaderTestResultRows(headerResults);

            foreach (FormatedResultRow row in headerResults)
            {
                // Header rows show only the label in RowData[0] and the value in RowData[3]. The
                // pass text is a third subitem beyond the two header columns, so it does not
                // appear as a column and CopyListView leaves it out.
                ListViewItem lvi = new ListViewItem(row.RowData[0]);
                lvi.SubItems.Add(row.RowData[3]);
                bool pass = row.Passed;
                lvi.SubItems.Add(pass.ToString());

                SetItemPassFail(lvi, pass);

                listViewResultHeader.Items.Add(lvi);
            }
            listViewResultHeader.Refresh();

            List<FormatedResultRow> rfResults = new List<FormatedResultRow>();
            results.GetAllFormatedRFTestResultRows(rfResults);

            foreach (FormatedResultRow row in rfResults)
            {
                ListViewItem lvi = new ListViewItem(row.RowData[0]);

                // Copies RowData items 1 up to STD_NUM_ITEMS_IN_ROW minus one after the first
                // column, then appends the pass flag as the last subitem.
                for (int i = 1; i < FormatedResultRow.STD_NUM_ITEMS_IN_ROW; i++)
                    lvi.SubItems.Add(row.RowData[i]);

                bool pass = row.Passed;
                lvi.SubItems.Add(pass.ToString());

                SetItemPassFail(lvi, pass);
                listViewReport.Items.Add(lvi);
            }

            listViewReport.Refresh();
        }

        /// <summary>
        /// Builds the name from the one-based transceiver number, serial number and test ports;
        /// index 0, for example, gives Trx1_&lt;serial&gt;_&lt;ports&gt;.xml in the Personal
        /// folder. A failure is shown as a header row instead of being thrown.
        /// </summary>
        public void CreateAndShowResultFile(int trxindex, TestResults results)
        {
            try
            {
                string myDocFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                string fileName = string.Format("Trx{0}_{1}_{2}.xml", trxindex + 1, 
                    results.BaselineInfo.TrxSerialNumber, results.BaselineInfo.TestPorts);

                string outputFile = Path.Combine(myDocFolder, fileName);

                SaveResultFile(outputFile, results);
                AddfileNameToBaseResultList(outputFile);
            }
            catch (Exception ex)
            {
                AddfileNameToBaseResultList("Unable to save file: " + ex.Message);
            }
        }

        /// <summary>
        /// DTDs are prohibited and the resolver is null, so no external entities are loaded. Read
        /// and format errors propagate to the caller, and FileShare.Read lets others keep reading
        /// the file.
        /// </summary>
        public TestResults LoadResult(string filename)
        {
            TestResults results; 
            XmlSerializer ser = new XmlSerializer(typeof(TestResults));

            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;

            using (Stream reader = new FileStream(filename, FileMode.Open,
                FileAccess.Read, FileShare.Read))
            using (XmlReader xmlReader = XmlReader.Create(reader, settings))
            {
                results = (TestResults)ser.Deserialize(xmlReader);
            }

            return results;
        }

        private void SaveResultFile(string filename, TestResults results)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(TestResults));
            // StreamWriter creates the file or overwrites an existing one.
            using (TextWriter textWriter = new StreamWriter(filename))
            {
                serializer.Serialize(textWriter, results);
            }
        }

        public void AddfileNameToBaseResultList(string filenameMessage)
        {
            // Add the file to the first list
            ListViewItem lvi = new ListViewItem("Result File");
            lvi.SubItems.Add(filenameMessage);
            listViewResultHeader.Items.Add(lvi);
        }
        
        /// <summary>
        /// Only failures change colours, to white on red; passing rows keep the list's default
        /// colours.
        /// </summary>
        private void SetItemPassFail(ListViewItem lvi, bool pass)
        {
            if (!pass)
            {
                lvi.ForeColor = System.Drawing.Color.White;
                lvi.BackColor = System.Drawing.Color.Red;
            }
        }

        private void listViewReport_KeyDown(object sender, KeyEventArgs e)
        {
            // Matches Ctrl+C only when no other modifier is held, so Ctrl+Shift+C is ignored.
            if (e.KeyCode == Keys.C && e.Modifiers == Keys.Control)
            {
                GetAllToClipboard();
            }
        }

        private void listViewResultHeader_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.C && e.Modifiers == Keys.Control)
            {
                GetAllToClipboard();
            }
        }

        public void GetAllToClipboard()
        {
            string headerInfo = CopyListView(listViewResultHeader);
            string ResultInfo = CopyListView(listViewReport);
            // The header table comes first, then the report table, each starting with its column
            // titles.
            Clipboard.SetText(headerInfo + "\n" + ResultInfo);
        }

        private string CopyListView(ListView lv)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < lv.Columns.Count; i++)
            {
                sb.Append(lv.Columns[i].Text);
                sb.Append("\t");
            }
            sb.Append("\n");

            for (int i = 0; i < lv.Items.Count; i++)
            {
                // Reads SubItems by column index, so every row must have at least as many subitems
                // as the list has columns. Each cell ends with a tab and each row with a newline.
                for (int j = 0; j < lv.Columns.Count; j++)
                {
                    sb.Append(lv.Items[i].SubItems[j].Text);
                    sb.Append("\t");
                }
                sb.Append("\n");
            }

            return sb.ToString();
        }
    }
}
