/// <summary>
/// Sign-in record holding a sign time, the signDayZeroTime value and the weekly sign count. The
/// empty constructor leaves all three at zero.
/// </summary>
public class UserSign
{
    public int signTime;

    public int signDayZeroTime;
    //一周签到天数：1~7
    public int weekSignNum;

    public UserSign()
    {
    }

    public UserSign(int signTime, int signDayZeroTime, int weekSignNum)
    {
        this.signTime = signTime;
        this.signDayZeroTime = signDayZeroTime;
        this.weekSignNum = weekSignNum;
    }
}
