// Stand-ins for the SDKs: WeShareMgr for the WeChat login (no account signs in here), DataAnalysisMgr
// for analytics, NetImageView for the avatar download (nothing is downloaded here). Each logs its call.
using UnityEngine;

namespace Ixberex
{
    public enum LoginType
    {
        Wechat
    }

    public class WeShareMgr
    {
        public void Login(LoginType type) => Debug.Log("login " + type);
    }

    public class DataAnalysisMgr : TMonoSingleton<DataAnalysisMgr>
    {
        public void CustomEvent(string eventId, string label) => Debug.Log($"event {eventId} {label}");
    }

    public class NetImageView : MonoBehaviour
    {
        public string imageUrl;
    }
}
