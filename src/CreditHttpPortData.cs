/*
 * Shapes of the server's answers. The invitation record gives total and valid counts.
 */
namespace Ixberex
{
    /// <summary>
    /// The answers of the credit server's ports.
    /// </summary>
    public class CreditHttpPortData
    {
        public class Get_Invitation_Record
        {
            public class SubData
            {
                public int total;
                public int valid;
            }
        }

        public class Mission_Submit
        {
            public class SubData
            {
                public string id;
                public int cash;
                /// <summary>
                /// The whole new balance, which CreditServerMgr writes into strPt.
                /// </summary>
                public int pt;
            }
        }
    }
}
