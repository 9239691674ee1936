/*
 * Shows the icon and description of one jackpot slot, taken from the table row at the slot's
 * index. In test mode it also shows a debug block that refreshes whenever
 * CreditRefreshDrawTestDatas is broadcast. Each slot counts the draws that landed on its own id,
 * and shows the collected amount for its reward type from the jackpot save data.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    public class CreditDrawItemBase : MonoBehaviour
    {
        [SerializeField]
        private Image m_ImgIcon = null;
        [SerializeField]
        private Text m_TxtDes = null;

        private SydaTia.Game.TDCreditJackpotItem m_Conf;

        public void Init(AbstractPanel panel, int _rwdId, bool _isTest = false)
        {
            m_Conf = SydaTia.Game.TDCreditJackpotItemTable.GetData(_rwdId);
            m_ImgIcon.sprite = panel.FindSprite(m_Conf.rwdIcon);
            m_TxtDes.text = m_Conf.des;
            m_ImgIcon.SetNativeSize();

            CheckSetTest(panel, _isTest);
        }

        public SydaTia.Game.TDCreditJackpotItem GetData()
        {
            return m_Conf;
        }

        [SerializeField]
        private GameObject testRoot;
        [SerializeField]
        private Text m_TextCount;
        [SerializeField]
        private Text m_TextCurTime;
        [SerializeField]
        private Text m_TextSaveTime;

        /// <summary>
        /// Counts the draws that matched this slot's id. The shown code only increments it, so the
        /// count grows across draws for the life of the component.
        /// </summary>
        private int m_CurDrawTime = 0;

        private void CheckSetTest(AbstractPanel panel, bool _istest)
        {
            if (_istest)
            {
                testRoot.SetActive(true);
                // Unregistering before registering keeps a repeated Init from adding a second
                // handler; the panel drops it when it closes.
                TSingleton<EventSystem>.S.UnRegister(CreditEventID.CreditRefreshDrawTestDatas, TestCreditRefreshDrawTestDatas);
                panel.RegisterEvent<CreditEventID>(CreditEventID.CreditRefreshDrawTestDatas, TestCreditRefreshDrawTestDatas);
            }
            else
            {
                // Outside test mode the handler is removed, so the hidden debug texts stop
                // updating.
                TSingleton<EventSystem>.S.UnRegister(CreditEventID.CreditRefreshDrawTestDatas, TestCreditRefreshDrawTestDatas);
                testRoot.SetActive(false);
            }
        }

        /// <summary>
        /// The first argument is the drawn reward id. Every slot receives the event, so every slot
        /// refreshes its texts, but only the matching slot counts the draw.
        /// </summary>
        private void TestCreditRefreshDrawTestDatas(int key, params object[] para)
        {
            if (int.Parse(para[0].ToString()) == m_Conf.id)
            {
                m_CurDrawTime ++;
            }

            var _saveData = DataClassHandler<SydaTia.Game.CreditJackpotData>.data;
            switch (m_Conf.type.GetStringEnum<PropertyType>())
            {
                case PropertyType.Coin:
                    // Coin slots show no collected amount.
                    m_TextCount.text = "";
                    m_TextSaveTime.text = "";
                    break;
                case PropertyType.CoinBagPiece:
                    m_TextCount.text = $"当前获得数量:{_saveData.m_TotalCoinsChip.ToString("0.00")}";
                    m_TextSaveTime.text = "";
                    break;
                case PropertyType.IphonePiece:
                    m_TextCount.text = $"当前获得数量:{_saveData.m_PhoneChip.ToString("0.00")}";
                    // Reads the per-item draw record by indexing GetDrawItemData with the config
                    // id.
                    m_TextSaveTime.text = $"存档数量:{_saveData.GetDrawItemData()[m_Conf.id].m_DrawNum}";
                    break;
                case PropertyType.IphoneSuperPiece:
                    m_TextCount.text = $"当前获得数量:{_saveData.m_SuperPhoneChip.ToString("0.00")}";
                    m_TextSaveTime.text = $"存档数量:{_saveData.GetDrawItemData()[m_Conf.id].m_DrawNum}";
                    break;
                // TvPiece and TvSuperPiece rows fall through to here and leave their count texts
                // unchanged, though the draw-count text below still updates.
                default:  break;
            }

            m_TextCurTime.text = $"当前抽到次数:{m_CurDrawTime}";
        }
    }
}
