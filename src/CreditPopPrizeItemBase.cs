/*
 * A pop-up coin bubble that scales in from zero and then bobs up and down. A click submits its
 * reward once and shrinks the bubble away.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    public class CreditPopPrizeItemBase : WorldUIBindPos
    {
        [SerializeField]
        private Button m_BtnCoin = null;
        [SerializeField]
        private Text m_TxtGas = null;
        /// <summary>
        /// Blocks a second submit of the same reward, and is reset by each Show.
        /// </summary>
        bool m_Clicked = false;
        int m_Reward = 0;

        /// <summary>
        /// Lets Hide act only once per Show.
        /// </summary>
        bool m_IsShowing = false;

        private void Awake()
        {
            transform.localScale = Vector3.zero;
        }
        private void OnEnable()
        {
            m_BtnCoin.onClick.AddListener(OnClickCoin);
        }
        private void OnDisable()
        {
            m_BtnCoin.onClick.RemoveAllListeners();
        }
        public void Show(int count)
        {
            m_IsShowing = true;
            m_Reward = count;
            m_Clicked = false;
            m_TxtGas.text = string.Format("+{0}", count);
            transform.localScale = Vector3.zero;
            // Tweens still running are killed first, so an old bob loop or hide cannot fight the
            // new scale-in.
            m_TxtGas.DOKill();
            transform.DOKill();

            m_TxtGas.DOFade(1, 0.05f);
            transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                // The bob starts from the position at the moment the scale-in completes. It loops
                // forever with Yoyo, rising 10 units and returning each second, until DOKill in
                // Hide or the next Show.
                transform.DOLocalMove(transform.localPosition + Vector3.up * 10, 1).SetLoops(-1, LoopType.Yoyo);
            });
        }
        public void Hide()
        {
            if(m_IsShowing == false)
            {
                return;
            }
            m_IsShowing = false;
            transform.DOKill();
            transform.DOScale(Vector3.zero, 0.1f);
        }
        public void OnClickCoin()
        {
            if (m_Clicked) return;
            m_Clicked = true;
            // Submits the amount given to the last Show under a fixed mission key.
            TSingleton<CreditServerMgr>.S.MissionSubmit("daily_popcoin", m_Reward);
            Hide();
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("PopPrizeClick", gameObject.name);
        }
    }
}
