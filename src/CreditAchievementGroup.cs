/*
 * Builds one row per achievement recorder by cloning the template item under the scroll content,
 * giving each its running position index. The reward-verified and task-checked events call the
 * base UpdateItems, which redraws every built row.
 */
using UnityEngine;

namespace Ixberex
{
    public class CreditAchievementGroup : CreditTaskGroupBase
    {
        public override void InitItems(AbstractPanel panel)
        {
            panel.RegisterEvent<CreditEventID>(CreditEventID.OnCreditTaskRewardVerified, UpdateItems);
            panel.RegisterEvent<CreditEventID>(CreditEventID.OnCreditTaskChecked, UpdateItems);
            int i = 0;
            foreach (CreditAchieveRecorder item in DataClassHandler<CreditLocalData>.data.achievementData.GetAchieveMap().Values)
            {
                var itemNew = GameObject.Instantiate(m_ItemBase.gameObject);
                itemNew.transform.parent = m_Scroll.content;
                itemNew.transform.ResetTrans(1, true);
                m_ObjItems.Add(itemNew);
                itemNew.GetComponent<CreditTaskItemBase>().UpdateItem(panel, item, i);
                i++;
            }
            // The clones are made while the template still has its original active state. Only
            // then does the base call hide the template and store the panel for later refreshes.
            base.InitItems(panel);
        }
    }

}
