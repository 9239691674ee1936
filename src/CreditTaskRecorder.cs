namespace Ixberex
{
    /// <summary>
    /// Progress of one task.
    /// </summary>
    public class CreditTaskRecorder
    {
        public string id;
        public string des;
        public int curNum;
        public int targetNum;
    }
}
