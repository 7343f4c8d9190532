/*
 * Builds one seven-column text row for a test result. The constructor puts the test name in column
 * 0, and columns 1 to 6 are filled either by SetSettings plus SetResults or by SetFailedToRun or
 * SetInfoResults.
 */
namespace Keysight.ObtQuickTest
{
    public class FormatedResultRow
    {
        public const int STD_NUM_ITEMS_IN_ROW = 7;

        public bool Passed;

        public string[] RowData = new string[STD_NUM_ITEMS_IN_ROW];


        public FormatedResultRow(string testName)
        {
            RowData[0] = testName;
        }


        /// <summary>
        /// Passed is not touched here, so it keeps whatever value it already had, which is false
        /// for a new row.
        /// </summary>
        public void SetFailedToRun(string err)
        {
                string errOrNotRun = string.IsNullOrEmpty(err)? "Not run" : err; 
                RowData[1] = "-";
                RowData[2] = "-";
                RowData[3] = errOrNotRun;
                RowData[4] = "-";
                RowData[5] = "-";
                RowData[6] = "-";
        }

        /// <summary>
        /// Fills columns 1, 2 and 5, while SetResults fills 3, 4 and 6, so calling both completes
        /// the row.
        /// </summary>
        public void SetSettings(string freq, string power, string limits)
        {
            RowData[1] = freq;
            RowData[2] = power;
            RowData[5] = limits;
        }

        public void SetResults(string result, string resultdelta, bool pass)
        {
            RowData[3] = result;
            RowData[4] = resultdelta;
            RowData[6] = pass.ToString();
            Passed = pass;
        }

        public void SetInfoResults(string info, bool pass = true)
        {
            RowData[1] = "";
            RowData[2] = "";
            RowData[3] = info;
            RowData[4] = "";
            RowData[5] = "";
            RowData[6] = "";
            Passed = pass;
        }

    }
}
