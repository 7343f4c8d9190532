/*
 * Holds the device header details for a test report and turns them into display rows. The
 * constructor fills every property with defaults through Clear. Pass depends on the run having
 * succeeded and on the power-up error text. GetFormatedResultRows appends the rows in a fixed
 * order, and it reads Pass to set the status of the power-up row.
 */
using System;
using System.Collections.Generic;

namespace Keysight.ObtQuickTest
{
    /// <summary>
    /// Store the header sections of the test results, mainly the basic device info like serial number and options.
    /// </summary>
    [Serializable]
    public class TestResultBaselineInfo : TestResult
    {
        public TestResultBaselineInfo()
        {
            // Starts each new instance from the same defaults Clear sets, so a fresh result shows
            // placeholders rather than null strings.
            Clear();
        }

        /// <summary>
        /// Display properties.
        /// </summary>
        public string InstrumentIDN { get; set; }
        public string TrxModel { get; set; }
        public string TrxSerialNumber { get; set; }
        public string Options { get; set; }
        public int TrxNumber { get; set; }
        public string PowerupErrors { get; set; }
        public TestPorts TestPorts { get; set; }
        public double CalTemperature { get; set; }

        /// <inheritdoc/>
        public override void Clear()
        {
            // Resets the inherited run state before the fields below get their defaults.
            base.Clear();
            PowerupErrors = "";
            InstrumentIDN = "?";
            TrxSerialNumber = "Unknown";
            TrxModel = "Unknown";
            TrxNumber = 1;
            Options = "";
            TestPorts = TestPorts.RFIO1_RFIO2;
            // NaN marks a temperature that was never read.
            CalTemperature = double.NaN;
        }

        /// <inheritdoc/>
        public override bool Pass
        {
            get
            {
                if (!RanOk) { return false; }  // Failed to run is also a failure.
                // Passes when there is no error text, or when the text contains the phrase shown.
                // The Contains check is case-sensitive.
                return (string.IsNullOrEmpty(PowerupErrors) || PowerupErrors.Contains("No Power up Errors"));
            }
        }

        /// <inheritdoc/>
        public override void GetFormatedResultRows(List<FormatedResultRow> displayResults)
        {
            FormatedResultRow resultRow;

            // A failed run adds only one error row and skips all of the device rows.
            if (!RanOk)
            {
                resultRow = new FormatedResultRow("Test Initialization Error");
                resultRow.SetFailedToRun(RunErrors);
                displayResults.Add(resultRow);
                return;
            }

            resultRow = new FormatedResultRow("Instrument IDN");
            resultRow.SetInfoResults(InstrumentIDN, true);
            displayResults.Add(resultRow);

            resultRow = new FormatedResultRow("Trx");
            resultRow.SetInfoResults(TrxModel + ", " + TrxSerialNumber, true);
            displayResults.Add(resultRow);

            resultRow = new FormatedResultRow("Ports");
            // Known port pairs get readable labels. Any other value falls back to the enum name.
            if (TestPorts == TestPorts.RFIO1_RFIO2)
            {
                resultRow.SetInfoResults("Input: RFIO1, Output: RFIO2", true);
            }
            else if (TestPorts == TestPorts.RFIO3_RFIO4)
            {
                resultRow.SetInfoResults("Input: RFIO3, Output: RFIO4", true);
            }
            else if (TestPorts == TestPorts.RFIN3_RFOUT4)
            {
                resultRow.SetInfoResults("Input: RFIN3, Output: RFOUT4", true);
            }
            else
            {
                resultRow.SetInfoResults(TestPorts.ToString(), true);
            }
            displayResults.Add(resultRow);

            resultRow = new FormatedResultRow("Options");
            resultRow.SetInfoResults(Options, true);
            displayResults.Add(resultRow);

            resultRow = new FormatedResultRow("Inst Power up");
            // This is the only row whose status can be false, because RanOk is already true here.
            resultRow.SetInfoResults(PowerupErrors, Pass);
            displayResults.Add(resultRow);

            resultRow = new FormatedResultRow("Trx Temperature");
            // F0 rounds to whole degrees, so 24.6 shows as "25 C", and the NaN default shows as
            // "NaN C".
            resultRow.SetInfoResults(CalTemperature.ToString("F0") + " C", true);
            displayResults.Add(resultRow);
        }
    }
}
