/*
 * Fills one leaderboard row from a zero-based position. The top three rows use their own sprites
 * and hide the number, and later rows show the position plus one on a plain background. A null
 * entry shows a placeholder name and a value of 0.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    public class CreditRankItemBase : IUListItemView
    {
        [SerializeField]
        private Image m_ImgIcon = null;
        [SerializeField]
        private Text m_TxtRank = null;
        [SerializeField]
        private Text m_TxtName = null;
        [SerializeField]
        private Text m_TxtValue = null;

        public void SetItem(AbstractPanel panel, int id, CreditRankPanel.RankData data)
        {

            switch(id)
            {
                case 0:
                    m_ImgIcon.sprite = panel.FindSprite("rank1");
                    break;
                case 1:
                    m_ImgIcon.sprite = panel.FindSprite("rank2");
                    break;
                case 2:
                    m_ImgIcon.sprite = panel.FindSprite("rank3");
                    break;
                default:
                    m_ImgIcon.sprite = panel.FindSprite("rank_bg");
                    break;
            }
            m_ImgIcon.SetNativeSize();
            m_TxtRank.text = (id + 1).ToString();
            // The rank text appears from id 3 (shown as 4) onward, since the first three rows rely
            // on their sprite.
            m_TxtRank.gameObject.SetActive(id > 2);
            if (data != null)
            {
                // Replaces one fixed word in the name with another before it is displayed.
                m_TxtName.text = data.name.Replace("游客", "用户");
                m_TxtValue.text = data.value;
            }
            else
            {
                m_TxtName.text = "虚位以待";
                m_TxtValue.text = "0";
            }
        }
    }
}
