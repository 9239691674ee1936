/*
 * Runs a lottery-style draw across eight reward slots. StartDraw asks the jackpot manager for a
 * reward id and shows the cover image. In test mode it then ends at once; otherwise a coroutine
 * steps the cover across the slots before calling EndDraw. CheckAddReward applies the configured
 * reward. Coin rewards are submitted to the server and finish later through the OnJackPotActDone
 * event (AddCoinReward) or the timeout event, while piece rewards are saved locally and open the
 * pop-up panel at once. The stored callback fires at most once and is cleared after it runs. Init
 * must come before StartDraw so that the events and slots are ready.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

namespace Ixberex
{
    public class CreditDrawGroup : MonoBehaviour
    {
        [SerializeField]
        private Image m_CoverImg = null;

        [SerializeField]
        private List<CreditDrawItemBase> m_RwdItemList = new List<CreditDrawItemBase>();

        /// <summary>
        /// Holds the id drawn by the last StartDraw. It is the table key for the reward and also
        /// sets the length of the final sweep.
        /// </summary>
        private int m_RwdId = 0;

        /// <summary>
        /// Is false from StartDraw until EndDraw, and is reported through IsDrawStop.
        /// </summary>
        private bool m_DrawStop = true;

        /// <summary>
        /// Holds the first (m_RwdId + 1) % 8 slot transforms. Only its count is read, and it sets
        /// how many slow steps the last sweep takes.
        /// </summary>
        private List<Transform> m_ChooseList = new List<Transform>();

        private const int REWARD_TOTAL_NUM = 8;

        private Action m_Callback = null;

        /// <summary>
        /// Is filled lazily on the first CheckAddReward.
        /// </summary>
        private SydaTia.Game.CreditJackpotData m_SaveData;

        private AbstractPanel m_ParentPanel;

        private bool m_IsTest = false;

        public void Init(AbstractPanel _parentPanel, bool _istest = false)
        {
            m_IsTest = _istest;

            m_ParentPanel = _parentPanel;

            m_ParentPanel.RegisterEvent<CreditEventID>(CreditEventID.OnJackPotActDone, AddCoinReward);
            _parentPanel.RegisterEvent<CreditEventID>(CreditEventID.OnCreditRequestTimeout, OnCreditRequestTimeout);

            InitItems();
        }

        /// <summary>
        /// Acts only while a draw's callback is still pending. It fires that callback, adds one to
        /// the drawn count, lowers the current draw count and hides the cover.
        /// </summary>
        private void OnCreditRequestTimeout(int key, params object[] param)
        {
            if (m_Callback != null)
            {
                CallBack();
                DataClassHandler<SydaTia.Game.CreditJackpotData>.data.AddDrawnCount(1);
                DataClassHandler<SydaTia.Game.CreditJackpotData>.data.SubCurrentDrawCount();
                m_CoverImg.gameObject.SetActive(false);
                m_Callback = null;
            }
        }

        /// <summary>
        /// Moves the cover over every slot three times at 0.05 s per step, then over the first
        /// m_ChooseList.Count slots at 0.1 s per step. This lands on the slot whose index equals
        /// the id for ids 0 to 6; for example, id 3 gives four slow steps ending on slot 3. For id
        /// 7 the count is 0, so the cover stays where the third sweep left it.
        /// </summary>
        private IEnumerator CoverImgMove()
        {
            int i;
            for(i = 0; i < m_RwdItemList.Count; i++)
            {
                m_CoverImg.transform.position = m_RwdItemList[i].transform.position;
                yield return new WaitForSeconds(0.05f);
            }
            for (i = 0; i < m_RwdItemList.Count; i++)
            {
                m_CoverImg.transform.position = m_RwdItemList[i].transform.position;
                yield return new WaitForSeconds(0.05f);
            }
            for (i = 0; i < m_RwdItemList.Count; i++)
            {
                m_CoverImg.transform.position = m_RwdItemList[i].transform.position;
                yield return new WaitForSeconds(0.05f);
            }
            for (i = 0; i < m_ChooseList.Count; i++)
            {
                m_CoverImg.transform.position = m_RwdItemList[i].transform.position;
                yield return new WaitForSeconds(0.1f);
            }
            yield return new WaitForSeconds(0.1f);

            EndDraw();
        }

        private int GetRwdId()
        {
            return TSingleton<CreditJackpotMgr>.S.GetRandomDrawId();
        }

        private void ResetChooseList()
        {
            m_ChooseList.Clear();
            // The modulo keeps the count below REWARD_TOTAL_NUM, so id 7 gives an empty list.
            for (int i = 0; i < (m_RwdId + 1) % REWARD_TOTAL_NUM; i++)
            {
                m_ChooseList.Add(m_RwdItemList[i].transform);
            }
        }

        /// <summary>
        /// The coin case and the unmatched types leave the cover shown and the callback pending.
        /// Those draws wait for AddCoinReward or the timeout handler, while the piece cases finish
        /// everything here.
        /// </summary>
        private void CheckAddReward()
        {
            if(m_SaveData == null)
            {
                m_SaveData = DataClassHandler<SydaTia.Game.CreditJackpotData>.data;
            }

            SydaTia.Game.TDCreditJackpotItem _conf = SydaTia.Game.TDCreditJackpotItemTable.GetData(m_RwdId);
            switch (_conf.type.GetStringEnum<PropertyType>())
            {
                case PropertyType.Coin:
                    TSingleton<CreditServerMgr>.S.MissionSubmit(_conf.portId);
                    break;
                case PropertyType.CoinBagPiece:
                    m_SaveData.AddCoinBagPiece(_conf.amount);
                    m_CoverImg.gameObject.SetActive(false);
                    CallBack();
                    TMonoSingleton<UIMgr>.S.OpenPanel(CreditUI.CreditJackpotPopPanel, m_RwdId);
                    break;
                case PropertyType.IphonePiece:
                case PropertyType.TvPiece:
                    m_SaveData.AddPhoneChips(_conf.amount);
                    m_CoverImg.gameObject.SetActive(false);
                    // Records one more draw of this item, but only when the save data has a record
                    // for its id.
                    m_SaveData.GetSingleDrawItemData(_conf.id)?.AddOneTime();
                    CallBack();
                    TMonoSingleton<UIMgr>.S.OpenPanel(CreditUI.CreditJackpotPopPanel, m_RwdId);
                    break;
                case PropertyType.IphoneSuperPiece:
                case PropertyType.TvSuperPiece:
                    m_SaveData.AddSuperPhoneChips(_conf.amount);
                    m_CoverImg.gameObject.SetActive(false);
                    m_SaveData.GetSingleDrawItemData(_conf.id)?.AddOneTime();
                    CallBack();
                    TMonoSingleton<UIMgr>.S.OpenPanel(CreditUI.CreditJackpotPopPanel, m_RwdId);
                    break;
                default: break;
            }
        }

        /// <summary>
        /// In test mode EndDraw is reached straight from StartDraw. The test event lets every slot
        /// refresh its debug counters.
        /// </summary>
        private void EndDraw()
        {
            m_DrawStop = true;
            CheckAddReward();

            if (m_IsTest)
            {
                TSingleton<EventSystem>.S.Send(CreditEventID.CreditRefreshDrawTestDatas, m_RwdId);
            }
        }

        private void CallBack()
        {
            if (m_Callback != null)
            {
                m_Callback();
                m_Callback = null;
            }
        }

        /// <summary>
        /// Expects the reward id and the cash amount as the first two arguments. If either is
        /// missing, or the id has no config, the event is ignored and the cover and callback stay
        /// as they are.
        /// </summary>
        private void AddCoinReward(int key, params object[] args)
        {
            if(args == null || args.Length < 2)
            {
                return;
            }
            string id = args[0].ToString();
            string cash = args[1].ToString();
            var dataInfo = SydaTia.Game.TDCreditJackpotItemTable.GetAchievementConf(id);
            if (dataInfo == null)
            {
                return;
            }
            m_CoverImg.gameObject.SetActive(false);
            CallBack();
            TMonoSingleton<UIMgr>.S.OpenPanel(CreditUI.CreditJackpotPopPanel, m_RwdId, id, cash);
        }

        /// <summary>
        /// A null callback keeps any callback stored from an earlier draw. The reward id is chosen
        /// before the animation starts, so the sweep length is known in advance.
        /// </summary>
        public void StartDraw(Action _callback)
        {
            m_RwdId = GetRwdId();
            m_DrawStop = false;
            ResetChooseList();
            if (_callback != null)
            {
                m_Callback = _callback;
            }
            m_CoverImg.gameObject.SetActive(true);
            if (m_IsTest)
            {
                EndDraw();
                return;
            }
            else
            {
                StartCoroutine(CoverImgMove());
            }
        }

        public bool IsDrawStop()
        {
            if (m_DrawStop)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Initializes one slot per table row by index, so m_RwdItemList needs at least
        /// TDCreditJackpotItemTable.count entries.
        /// </summary>
        private void InitItems()
        {
            for(int i = 0; i < SydaTia.Game.TDCreditJackpotItemTable.count; i ++)
            {
                m_RwdItemList[i].Init(m_ParentPanel, i, m_IsTest);
            }
        }
    }
}
