using System.Collections.Generic;

namespace Ixberex
{
    public class CreditWithdrawItemData
    {
        public float cash;
        public bool close;
    }

    /// <summary>
    /// The cash options of the withdraw screen.
    /// </summary>
    public class CreditWithdrawData
    {
        public List<CreditWithdrawItemData> lstItems = new List<CreditWithdrawItemData>();
    }
}
