// Stand-in for the credit game server: one player's account in memory. Offline it answers nothing,
// as a server that times out.
using System;

namespace Ixberex
{
    public static class CreditServer
    {
        public static bool online = true;
        public static int pt;
        public static int inviteTotal;
        public static int inviteValid;
        private static readonly Random s_Random = new Random();

        public static CreditHttpPortData.Mission_Submit.SubData MissionSubmit(string id, int value)
        {
            if (!online)
            {
                return null;
            }
            int cash = value != 0 ? value : s_Random.Next(1, 101);
            pt += cash;
            return new CreditHttpPortData.Mission_Submit.SubData { id = id, cash = cash, pt = pt };
        }

        public static CreditHttpPortData.Get_Invitation_Record.SubData GetInvitationRecord()
        {
            return online ? new CreditHttpPortData.Get_Invitation_Record.SubData { total = inviteTotal, valid = inviteValid } : null;
        }
    }
}
