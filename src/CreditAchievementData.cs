/*
 * Keeps achievement recorders by id. GetAchieveMap returns the live dictionary, so callers add and
 * change entries in place.
 */
using System.Collections.Generic;

namespace Ixberex
{
    public class CreditAchieveRecorder : CreditTaskRecorder
    {
    }

    /// <summary>
    /// The achievement recorders by id.
    /// </summary>
    public class CreditAchievementData
    {
        private readonly Dictionary<string, CreditAchieveRecorder> m_AchieveMap = new Dictionary<string, CreditAchieveRecorder>();

        public Dictionary<string, CreditAchieveRecorder> GetAchieveMap()
        {
            return m_AchieveMap;
        }
    }
}
