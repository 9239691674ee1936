/*
 * Withdrawal screen that shows the player's balance, the WeChat binding state, the withdraw
 * sign-in track and one view per open withdrawal option. OnUIInit wires buttons and toggles and
 * records the starting heights of the sign section. OnPanelOpen subscribes to server events and
 * requests the invite record; that reply decides which confirmation panel the withdraw button
 * opens. Whenever withdraw info arrives, the option rows, the needed-amount text and the sign
 * section's vertical offset are rebuilt.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SydaTia.Game;

namespace Ixberex
{
    public class CreditWithdrawPanel : AbstractPanel
    {
        [SerializeField] private Text m_TxtTokens;
        [SerializeField] private Button m_BtnReport;
        [SerializeField] private Button m_BtnBind;
        [SerializeField] private ScrollRect m_Scroll;
        [SerializeField] private ToggleGroup m_ToggleGroup;
        [SerializeField] private Button m_BtnBack;
        [SerializeField] private Button m_BtnWithdraw;
        [SerializeField] private Text m_TxtNeed;
        [SerializeField] private Text m_TxtWechat;
        [SerializeField] private NetImageView m_Portrait;
        [SerializeField] private CreditWithdrawSignGroup m_SignGroup;
        [SerializeField] private Transform m_TransSignTitle;
        [SerializeField] private Transform m_TransDesc;

        private Toggle[] m_Toggles;
        private CreditWithdrawItemBase[] m_WithdrawItems;
        /// <summary>
        /// Holds the chosen option. It is taken from the active toggle, or from the first open
        /// option in UpdateItems when it is still null.
        /// </summary>
        private CreditWithdrawItemBase m_CurItem;
        /// <summary>
        /// Is reset on each open and set only when the invite record meets the configured count.
        /// When set, the commit panel opens instead of the confirm panel.
        /// </summary>
        private bool m_CanWithdraw = false;
        private int m_ActiveItemsCount;
        private float m_StartLPosY0;
        private float m_StartLPosY1;
        private float m_StartLPosY2;
        /// <summary>
        /// Local Y shift that UpdateSignUI applies to the sign section when there are few or many
        /// options.
        /// </summary>
        private float m_DeltaPosY = 167;
        protected override void OnUIInit()
        {
            m_BtnBack.onClick.AddListener(OnClickBack);
            m_BtnWithdraw.onClick.AddListener(OnClickWithdraw);
            m_BtnReport.onClick.AddListener(OnClickReport);
            m_BtnReport.gameObject.SetActive(false);
            m_BtnBind.onClick.AddListener(OnClickBind);

            UpdateWithDrawWayUI();

            m_WithdrawItems = m_ToggleGroup.GetComponentsInChildren<CreditWithdrawItemBase>();
            m_Toggles = m_ToggleGroup.GetComponentsInChildren<Toggle>();
            for (int i = 0; i < m_Toggles.Length; i++)
            {
                // Clearing first keeps a repeated init from stacking OnTogglePick handlers.
                m_Toggles[i].onValueChanged.RemoveAllListeners();
                m_Toggles[i].onValueChanged.AddListener(OnTogglePick);
            }
            // The start heights are captured once, so UpdateSignUI always offsets from the
            // original layout instead of adding shifts on top of each other.
            m_StartLPosY0 = m_TransSignTitle.transform.localPosition.y;
            m_StartLPosY1 = m_SignGroup.transform.localPosition.y;
            m_StartLPosY2 = m_TransDesc.transform.localPosition.y;
        }

        protected override void OnPanelOpen(params object[] args)
        {
            m_CanWithdraw = false;

            RegisterEvent<CreditEventID>(CreditEventID.OnCreditPtUpdate, UpdateToken);
            RegisterEvent<CreditEventID>(CreditEventID.OnCreditWithdrawInfoFetched, UpdateItems);
            RegisterEvent<CreditEventID>(CreditEventID.OnCreditUserInfoFetched, UpdateUI);
            RegisterEvent<CreditEventID>(CreditEventID.OnCreditInviteInfoFetched, OnCreditInviteInfoFetched);
            m_SignGroup.InitItems(this);

            // The reply arrives later through OnCreditInviteInfoFetched, and until then
            // m_CanWithdraw stays false.
            TSingleton<CreditServerMgr>.S.GetInviteRecord();
            // Runs before UpdateItems, so the needed amount first comes from whichever toggle is
            // active when the panel opens.
            GetCurToggle();
            UpdateToken(0);
            UpdateItems(0);
        }

        public void UpdateWithDrawWayUI()
        {
            // Without a bound id, the bind button replaces the name. Once an id is bound, the head
            // image and nickname are shown instead.
            if (string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.wechatId))
            {
                m_TxtWechat.gameObject.SetActive(false);
                m_BtnBind.gameObject.SetActive(true);
                return;
            }

            m_TxtWechat.gameObject.SetActive(true);
            m_BtnBind.gameObject.SetActive(false);
            m_Portrait.imageUrl = DataClassHandler<CreditLocalData>.data.headImgurl;
            m_TxtWechat.text = DataClassHandler<CreditLocalData>.data.nickname;
        }

        private void UpdateUI(int key, params object[] param)
        {
            UpdateWithDrawWayUI();
        }

        protected override void OnClose()
        {
            base.OnClose();

            // Tells listeners that the settings flow has returned, after the base close has run.
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditSettingBack);
        }

        private void UpdateToken(int key, params object[] args)
        {
            // strPt holds the balance in hundredths; for example, "1234" is shown as 12.34.
            m_TxtTokens.text = string.Format("{0}", float.Parse(DataClassHandler<CreditLocalData>.data.strPt) / 100F);
        }

        /// <summary>
        /// View i is shown only when the server list has an entry i that is not closed, and surplus
        /// views are hidden. The first open option becomes m_CurItem only if nothing is chosen yet,
        /// and m_ActiveItemsCount then drives the sign layout.
        /// </summary>
        private void UpdateItems(int key, params object[] args)
        {
            m_ActiveItemsCount = 0;
            for (int i = 0; i < m_WithdrawItems.Length; i++)
            {
                if (i < DataClassHandler<CreditLocalData>.data.withdrawData.lstItems.Count && !DataClassHandler<CreditLocalData>.data.withdrawData.lstItems[i].close)
                {
                    m_WithdrawItems[i].gameObject.SetActive(true);
                    m_WithdrawItems[i].UpdateItem(i, DataClassHandler<CreditLocalData>.data.withdrawData.lstItems[i]);
                    if (m_CurItem == null && m_WithdrawItems[i].gameObject.activeSelf)
                    {
                        m_CurItem = m_WithdrawItems[i];
                    }
                    m_ActiveItemsCount++;
                }
                else
                {
                    m_WithdrawItems[i].gameObject.SetActive(false);
                }
            }

            m_TxtNeed.text = string.Format("所需金额 {0}", m_CurItem.needPt);
            UpdateSignUI();
        }

        /// <summary>
        /// With two options or fewer, m_DeltaPosY is added to each start Y. With more than four, it
        /// is subtracted; for example, five options put the title at its start Y minus 167. With
        /// three or four, the current positions are left untouched.
        /// </summary>
        private void UpdateSignUI()
        {
            if (m_ActiveItemsCount <= 2)
            {
                m_TransSignTitle.SetLocalY(m_StartLPosY0 + m_DeltaPosY);
                m_SignGroup.transform.SetLocalY(m_StartLPosY1 + m_DeltaPosY);
                m_TransDesc.transform.SetLocalY(m_StartLPosY2 + m_DeltaPosY);
            }
            else if (m_ActiveItemsCount > 2 && m_ActiveItemsCount <= 4)
            {
                // do nothing
            }
            else if(m_ActiveItemsCount > 4)
            {
                m_TransSignTitle.SetLocalY(m_StartLPosY0 - m_DeltaPosY);
                m_SignGroup.transform.SetLocalY(m_StartLPosY1 - m_DeltaPosY);
                m_TransDesc.transform.SetLocalY(m_StartLPosY2 - m_DeltaPosY);
            }
        }

        /// <summary>
        /// Sets m_CanWithdraw only when both the total and valid invite counts reach the remote
        /// threshold. For example, with a threshold of 3, a total of 5 and a valid count of 2 leave
        /// it unset. Only OnPanelOpen sets it back to false.
        /// </summary>
        private void OnCreditInviteInfoFetched(int key, params object[] args)
        {
            if(args == null || args.Length == 0)
            {
                return;
            }
            var args0 = (CreditHttpPortData.Get_Invitation_Record.SubData)args[0];
            if (args0.total >= TSingleton<CreditRemoteConfMgr>.S.invitationHandler.inviteCountNeed &&
                args0.valid >= TSingleton<CreditRemoteConfMgr>.S.invitationHandler.inviteCountNeed)
            {
                m_CanWithdraw = true;
            }
        }

        /// <summary>
        /// Toggles report both switching on and switching off, and only the one turning on re-reads
        /// the selection.
        /// </summary>
        private void OnTogglePick(bool isOn)
        {
            if (isOn)
            {
                GetCurToggle();
            }
        }

        private void GetCurToggle()
        {
            m_CurItem = m_ToggleGroup.GetActive().GetComponent<CreditWithdrawItemBase>();
            m_TxtNeed.text = string.Format("所需金额 {0}", m_CurItem.needPt);
        }

        private void OnClickBack()
        {
            CloseSelfPanel();
        }

        /// <summary>
        /// With no option chosen it returns silently. Otherwise it needs a withdraw sign id of at
        /// least 10 and enough points for the option, and shows a message on the first check that
        /// fails. If both pass, the invite result picks the commit panel (given the cash) or the
        /// confirm panel (given the index).
        /// </summary>
        private void OnClickWithdraw()
        {
            if(m_CurItem == null)
            {
                return;
            }

            if (DataClassHandler<CreditLocalData>.data.withdrawSignData.signId < 10)
            {
                TSingleton<FloatMessage>.S.ShowMsg("请您先完成提现签到要求");
                return;
            }
            if (DataClassHandler<CreditLocalData>.data.GetPts() < m_CurItem.needPt)
            {
                TSingleton<FloatMessage>.S.ShowMsg("还不够提现金额哦");
                return;
            }

            if (m_CanWithdraw)
            {
                TMonoSingleton<UIMgr>.S.OpenTopPanel(CreditUI.CreditWithdrawCommitPanel, null, m_CurItem.cash);
            }
            else
            {
                TMonoSingleton<UIMgr>.S.OpenTopPanel(CreditUI.CreditWithdrawConfirmPanel, null, m_CurItem.index);
            }
        }

        private void OnClickReport()
        {
            TMonoSingleton<UIMgr>.S.OpenTopPanel(CreditUI.CreditPopRecordPanel);
        }

        /// <summary>
        /// Starts a WeChat login only when no id is bound. UpdateUI refreshes the binding display
        /// once user info is fetched.
        /// </summary>
        private void OnClickBind()
        {
            if (string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.wechatId))
            {
                Debug.Log("--- wechat click ");
                TSingleton<WeShareMgr>.S.Login(LoginType.Wechat);
                return;
            }
        }

        /// <summary>
        /// The back key acts like the back button and stops the key from reaching other handlers.
        /// </summary>
        public override BackKeyCodeResult OnBackKeyDown()
        {
            OnClickBack();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
