using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// One day of the withdraw sign-in row, marked once signed.
    /// </summary>
    public class CreditWithdrawSignItemBase : MonoBehaviour
    {
        [SerializeField] private Text m_TxtDay;
        [SerializeField] private GameObject m_ObjSigned;

        public void SetView(int index)
        {
            m_TxtDay.text = string.Format("第{0}天", index + 1);
            m_ObjSigned.SetActive(index < DataClassHandler<CreditLocalData>.data.withdrawSignData.signId);
        }
    }
}
