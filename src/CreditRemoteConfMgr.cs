namespace Ixberex
{
    /// <summary>
    /// Remote configuration; holds its defaults until the remote config arrives.
    /// </summary>
    public class CreditRemoteConfMgr : TSingleton<CreditRemoteConfMgr>
    {
        public class InvitationHandler
        {
            public int inviteCountNeed = 3;
        }

        public InvitationHandler invitationHandler = new InvitationHandler();
    }
}
