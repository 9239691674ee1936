using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// A short message under UIMgr that floats up and is gone after 1.5 s.
    /// </summary>
    public class FloatMessage : TSingleton<FloatMessage>
    {
        public void ShowMsg(string msg)
        {
            var obj = new GameObject("FloatMessage");
            obj.AddComponent<Text>().text = msg;
            obj.transform.parent = TMonoSingleton<UIMgr>.S.transform;
            obj.transform.DOLocalMove(Vector3.up * 100, 1.5f).OnComplete(() => { GameObject.Destroy(obj); });
        }
    }
}
