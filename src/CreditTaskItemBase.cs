/*
 * Shows a task recorder as its description and curNum/targetNum. The three-argument UpdateItem
 * stores the recorder, and the two-argument one redraws from it. A redraw therefore needs a stored
 * recorder and reflects later changes to that object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Task row: the description and progress of one recorder.
    /// </summary>
    public class CreditTaskItemBase : MonoBehaviour
    {
        [SerializeField] private Text m_TxtDes;
        [SerializeField] private Text m_TxtProgress;

        private CreditTaskRecorder m_Recorder;

        public void UpdateItem(AbstractPanel panel, CreditTaskRecorder recorder, int index)
        {
            m_Recorder = recorder;
            UpdateItem(panel, index);
        }

        public void UpdateItem(AbstractPanel panel, int index)
        {
            m_TxtDes.text = m_Recorder.des;
            m_TxtProgress.text = string.Format("{0}/{1}", m_Recorder.curNum, m_Recorder.targetNum);
        }
    }
}
