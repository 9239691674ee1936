/*
 * Screen ids. UIMgr opens the prefab whose object name equals the member's name.
 */
namespace Ixberex
{
    public enum CreditUI
    {
        CreditWithdrawPanel,
        CreditWithdrawCommitPanel,
        CreditWithdrawConfirmPanel,
        CreditPopRecordPanel,
        CreditJackpotPopPanel,
        CreditPrizeAddressPanel
    }
}
