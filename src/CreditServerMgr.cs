/*
 * Calls CreditServer in place and turns each answer into EventSystem events. A null answer counts
 * as a timeout: it sends only OnCreditRequestTimeout and changes no data.
 */
namespace Ixberex
{
    /// <summary>
    /// Sends requests to the credit server and turns its answers, or their timeout, into events.
    /// </summary>
    public class CreditServerMgr : TSingleton<CreditServerMgr>
    {
        public void MissionSubmit(string id, int value = 0)
        {
            var subData = CreditServer.MissionSubmit(id, value);
            if (subData == null)
            {
                TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditRequestTimeout);
                return;
            }
            // Replaces the balance rather than adding to it, before OnCreditPtUpdate, so listeners
            // read the new value.
            DataClassHandler<CreditLocalData>.data.strPt = subData.pt.ToString();
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditPtUpdate);
            // Its params are the mission id and the cash it gave.
            TSingleton<EventSystem>.S.Send(CreditEventID.OnJackPotActDone, subData.id, subData.cash);
        }

        public void GetInviteRecord()
        {
            var subData = CreditServer.GetInvitationRecord();
            if (subData == null)
            {
                TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditRequestTimeout);
                return;
            }
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditInviteInfoFetched, subData);
        }
    }
}
