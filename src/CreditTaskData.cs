/*
 * Keeps daily task recorders by id. GetDailyMap returns the live dictionary, so callers add and
 * change entries in place.
 */
using System.Collections.Generic;

namespace Ixberex
{
    public class CreditDailyTaskRecorder : CreditTaskRecorder
    {
    }

    /// <summary>
    /// The daily task recorders by id.
    /// </summary>
    public class CreditTaskData
    {
        private readonly Dictionary<string, CreditDailyTaskRecorder> m_DailyMap = new Dictionary<string, CreditDailyTaskRecorder>();

        public Dictionary<string, CreditDailyTaskRecorder> GetDailyMap()
        {
            return m_DailyMap;
        }
    }
}
