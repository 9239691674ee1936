/*
 * EventSystem keys handlers by this enum's int value alone, so the member order sets the ids,
 * starting at 0.
 */
namespace Ixberex
{
    public enum CreditEventID
    {
        OnCreditTaskChecked,
        OnCreditTaskRewardVerified,
        OnJackPotActDone,
        OnCreditRequestTimeout,
        CreditRefreshDrawTestDatas,
        OnCreditDoWithdrawSign,
        OnCreditTimeTick,
        OnCreditPtUpdate,
        OnCreditWithdrawInfoFetched,
        OnCreditUserInfoFetched,
        OnCreditInviteInfoFetched,
        OnCreditSettingBack
    }
}
