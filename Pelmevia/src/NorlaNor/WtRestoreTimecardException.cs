/*
 * An exception that carries a message plus a severity, INFORMATION or ERROR, which is fixed at
 * construction but stays writable through the public Severity property.
 */
using System;
using Pelmevia.Utility;

namespace Pelmevia.NorlaNor
{
    public class WtRestoreTimecardException : Exception
    {
        public enum SeveritySpec { INFORMATION, ERROR };
        private Exception m_excp;
        private SeveritySpec m_Severity;
        public SeveritySpec Severity
        {
            get { return m_Severity; }
            set { m_Severity = value; }
        }
        public WtRestoreTimecardException(string sMsg, SeveritySpec svr)
            : base(sMsg)
        {
            m_excp = new Exception(sMsg);
            Severity = svr;
        }

    }
}
