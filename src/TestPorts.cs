/*
 * Names three port pairings; each value joins two port names.
 */
namespace Keysight.ObtQuickTest
{
public enum TestPorts
    {
        RFIO1_RFIO2,
        RFIO3_RFIO4,
        RFIN3_RFOUT4
    }
}
