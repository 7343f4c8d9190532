/*
 * Holds settings gathered before a test run. The constructor calls Clear, so new and reset objects
 * get the same defaults: RFIO1_RFIO2 primary, RFIN3_RFOUT4 secondary, no WLAN option and no
 * errors.
 */
namespace Keysight.ObtQuickTest
{
    class PreTestInfo
    {
        public PreTestInfo()
        {
            Clear();
        }

        public TestPorts PrimaryTestPort { get; set; }
        public TestPorts SecondaryTestPort { get; set; }
        public bool HasWLANOpt { get; set; }
        public string RunErrors { get; set; }

        public void Clear()
        {
            PrimaryTestPort = TestPorts.RFIO1_RFIO2;
            SecondaryTestPort = TestPorts.RFIN3_RFOUT4;
            RunErrors = "";
            HasWLANOpt = false;
        }
    }
}
