namespace Ixberex
{
    /// <summary>
    /// The player's credit save data: tasks, withdraw options and sign-in, WeChat account and balance.
    /// </summary>
    public class CreditLocalData
    {
        public CreditAchievementData achievementData = new CreditAchievementData();
        public CreditTaskData taskData = new CreditTaskData();
        public CreditWithdrawData withdrawData = new CreditWithdrawData();
        public CreditWithdrawSignData withdrawSignData = new CreditWithdrawSignData();
        public string wechatId;
        public string headImgurl;
        public string nickname;
        // The balance in hundredths.
        public string strPt = "0";

        public float GetPts()
        {
            return float.Parse(strPt) / 100F;
        }
    }
}
