/*
 * Keeps a single process-wide VISA default resource manager handle in a static field. The handle
 * opens on first use, and 0 marks it as not open, so Close followed by Open obtains a new handle.
 */
using VisaNS;
namespace Keysight.ObtQuickTest
{
    public class VisaRm
    {
        private static int m_resourceManager;

        public static bool Open()
        {
            if (m_resourceManager == 0)
            {
                int status = visa32.viOpenDefaultRM(out m_resourceManager);
                if (status < visa32.VI_SUCCESS)
                {
                    return false;
                }
            }
            return true;
        }

        public static void Close()
        {
            if (m_resourceManager != 0)
            {
                visa32.viClose(m_resourceManager);
                m_resourceManager = 0;
            }
        }

        /// <summary>
        /// Returns 0 when Open could not obtain a handle.
        /// </summary>
        public static int GetRm()
        {
            Open();
            return m_resourceManager;
        }
    }
}
