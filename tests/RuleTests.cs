/*
 * Checks the pass/fail rules of the result classes and the option-driven limit setup directly,
 * with no window or instrument involved. Each fact builds a result object with chosen measured
 * values and limits, then reads Pass or a Passed* property just inside and just outside a limit.
 * The theory passes option strings and port pairs to TestLimitData.SetDrivingDataBasedOnOptions
 * and checks the step count, test frequency and LTE flag it sets.
 */
using Xunit;

namespace Keysight.ObtQuickTest.UnitTests
{
    public class RuleTests
    {
        /// <summary>
        /// Builds a result that ran and has exactly one accuracy step, so Pass depends only on that
        /// step's frequency, set power and measured power.
        /// </summary>
        static TestResultPowerAccuracy Accuracy(double freq, double power, float result)
        {
            TestResultPowerAccuracy r = new TestResultPowerAccuracy { RanOk = true };
            r.Step = new[] { new TestResultPowerAccuracy.PowerAccuracyStep { Freq = freq, Power = power, ResultPower = result } };
            return r;
        }

        [Fact]
        public void AccuracyUsesTheHighFrequencyLimitFrom3800MHz()
        {
            // Worked: at 3799.9 MHz a reading of -9.0 (1.0 dB high) fails, but at 3800 it passes,
            // as does -11.2 (1.2 dB low), while -8.79 (1.21 dB high) fails.
            Assert.False(Accuracy(3799.9, -10, -9.0f).Pass);
            Assert.True(Accuracy(3800, -10, -9.0f).Pass);
            Assert.True(Accuracy(3800, -10, -11.2f).Pass);
            Assert.False(Accuracy(3800, -10, -8.79f).Pass);
            // A result with no steps fails even though RanOk is set.
            Assert.False(new TestResultPowerAccuracy { RanOk = true }.Pass);
        }

        [Fact]
        public void StabilitySpreadMustStayBelowTheLimit()
        {
            // Spread is max minus min: -9.6 - (-10) = 0.4 passes against 0.5, but -9.5 gives
            // exactly 0.5 and fails, so the comparison is strict.
            TestResultPowerStability r = new TestResultPowerStability { RanOk = true, Limit = 0.5, ResultMinPower = -10, ResultMaxPower = -9.6 };
            Assert.True(r.Pass);
            r.ResultMaxPower = -9.5;
            Assert.False(r.Pass);
        }

        [Fact]
        public void LteJudgesTheCpaWindowEvmAndAcp()
        {
            // CPA must fall inside Power ± LimitCPA: -10.9 is inside the window -11 to -9, and
            // both ends fail. EVM fails at the limit and also at -900, and ACP equal to its limit
            // fails on either side.
            TestResultArbLte r = new TestResultArbLte { RanOk = true, Power = -10, LimitCPA = 1, LimitEVM = 1, LimitACP = -54,
                ResultCPA = -10.9, ResultEVM = 0.5, ResultACPLower = -60, ResultACPUpper = -60 };
            Assert.True(r.Pass);
            r.ResultCPA = -11;
            Assert.False(r.PassedCpa);
            r.ResultCPA = -9;
            Assert.False(r.PassedCpa);
            Assert.False(new TestResultArbLte { ResultEVM = -900, LimitEVM = 1 }.PassedEVM);
            Assert.False(new TestResultArbLte { ResultEVM = 1, LimitEVM = 1 }.PassedEVM);
            Assert.False(new TestResultArbLte { ResultACPUpper = -54, LimitACP = -54 }.PassedAcpUpper);
            Assert.False(new TestResultArbLte { ResultACPLower = -54, LimitACP = -54 }.PassedAcpLower);
        }

        [Fact]
        public void BaselineFailsOnPowerUpErrors()
        {
            // A run with no error text passes, and so does the text "No Power up Errors", but an
            // error code fails; a result that never ran fails.
            TestResultBaselineInfo r = new TestResultBaselineInfo { RanOk = true };
            Assert.True(r.Pass);
            r.PowerupErrors = "No Power up Errors";
            Assert.True(r.Pass);
            r.PowerupErrors = "-310,\"System error\"";
            Assert.False(r.Pass);
            Assert.False(new TestResultBaselineInfo().Pass);
        }

        /// <summary>
        /// Rows: no options gives 6 frequencies at 900 MHz without LTE, and CAL,MSS gives 9. Ports
        /// RFIN3_RFOUT4 or option 5WC move the test frequency to 5210 with 6 frequencies and no
        /// LTE. WLAN is off in every row.
        /// </summary>
        [Theory]
        [InlineData(null, TestPorts.RFIO1_RFIO2, 6, 900, false)]
        [InlineData("MSS", TestPorts.RFIO1_RFIO2, 6, 900, true)]
        [InlineData("CAL,MSS", TestPorts.RFIO1_RFIO2, 9, 900, true)]
        [InlineData("CAL,MSS", TestPorts.RFIN3_RFOUT4, 6, 5210, false)]
        [InlineData("5WC,MSS", TestPorts.RFIO1_RFIO2, 6, 5210, false)]
        public void LimitsFollowTheOptionsAndPorts(string options, TestPorts ports, int frequencies, double testFrequency, bool lte)
        {
            TestData data = new TestData { TestPorts = ports };
            TestLimitData.SetDrivingDataBasedOnOptions(data, options);
            Assert.Equal(frequencies, data.TestStepFrequency.Length);
            Assert.Equal(testFrequency, data.TestFrequency);
            Assert.Equal(lte, data.TestArbLTE);
            Assert.False(data.TestArbWLAN);
        }
    }
}
