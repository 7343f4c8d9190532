namespace Keysight.ObtQuickTest
{
    /// <summary>Data to store while the test is running</summary>
    /// <remarks>This is data structure is intended to be shared with the tests that are selected to run.</remarks>
    internal class TestData
    {
        #region Fields

        /// <summary>
        /// Frequency and correction arrays are read as pairs, so index i of one belongs with index
        /// i of the other.
        /// </summary>
        public double[] LoopbackCableLossFrequency { get; set; }
        public double[] LoopbackCableLossCorrection { get; set; }
        public TestPorts TestPorts { get; set; }

        public double TestFrequency { get; set; }
        public double TestPower { get; set; }
        /// <summary>
        /// Step frequencies and step powers are likewise parallel arrays for the stepped test.
        /// </summary>
        public double[] TestStepFrequency { get; set; }
        public double[] TestStepPower { get; set; }

        public bool TestArbWLAN { get; set; }
        public bool TestArbLTE { get; set; }
        public bool TestDownLink { get; set; }

        // Limits.
        public double LimitPowerAccuracy { get; set; }
        /// <summary>
        /// A separate accuracy limit applies at high frequencies, alongside the general power
        /// accuracy limit.
        /// </summary>
        public double LimitPowerAccuracyHighFreq { get; set; }
        public double LimitPowerStability { get; set; }
        public double LimitLteCPA { get; set; }
        public double LimitLteEVM { get; set; }
        public double LimitLteACP { get; set; }
        public double LimitWlanTransPower { get; set; }
        public double LimitWlanEVMdB { get; set; }
        #endregion
    }
}
