/// <summary>
/// Saved sign-in and online-reward state (SignInData.dat).
/// </summary>
public class SignInData
{
    /// <summary> 已签到天数 </summary>
    public int signInDayTimes;
    /// <summary> 签到轮数 </summary>
    public int dayCir;
    public long lastSignInTimestamp;
    /// <summary> 今日在线秒数 </summary>
    public int onlineTimes;
    public long onlineTimestamp;
    /// <summary> 已领取的在线奖励档位 </summary>
    public int getOnlineGrade;
    /// <summary> 今日是否已自动弹出签到 </summary>
    public bool dayShow;
}
