namespace Ixberex
{
    /// <summary>
    /// Withdraw sign-in progress: signId is the number of days signed.
    /// </summary>
    public class CreditWithdrawSignData
    {
        public int signId;
    }
}
