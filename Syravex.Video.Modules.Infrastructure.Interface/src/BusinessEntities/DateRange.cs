/*
 * An immutable pair of start and end times, fixed by the constructor and exposed read-only.
 * Nothing checks that start comes before end, and a default instance holds DateTime.MinValue for
 * both.
 */
using System;
using schemas.syravex.com._2010._04._12.NextivaWS;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public struct DateRange
    {
        private DateTime m_Start;
        private DateTime m_End;

        public DateRange(DateTime start, DateTime end)
        {
            m_Start = start;
            m_End = end;
        }

        public DateTime Start
        {
            get { return m_Start; }
        }

        public DateTime End
        {
            get { return m_End; }
        }
    }
}
