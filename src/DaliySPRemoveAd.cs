/// <summary>
/// Mutable record for daily ad counting and a timed ad removal. It holds the show and pop counts
/// per day, the last daily check and last removal timestamps, and a countdown with its flag. Each
/// Set method, and IsCountDown, assigns one field and returns the same instance, so a record can be
/// built in one chained expression.
/// </summary>
public class DaliySPRemoveAd
{
    public int dailyAdShowTime;
    public long lastDailyCheckDate;
    
    public int dailySpPopTime;
    public long lastRemoveAdTime;
    
    public long countDownSecond; //移除广告的倒计时
    public bool isCountDown;

    public DaliySPRemoveAd SetDailyAdShowTime(int dailyAdShowTime)
    {
        this.dailyAdShowTime = dailyAdShowTime;
        return this;
    }

    public DaliySPRemoveAd SetLastDailyCheckDate(long lastDailyCheckDate)
    {
        this.lastDailyCheckDate = lastDailyCheckDate;
        return this;
    }

    public  DaliySPRemoveAd SetDailySpPopTime(int dailySpPopTime)
    {
        this.dailySpPopTime = dailySpPopTime;
        return this;
    }

    public DaliySPRemoveAd SetLastRemoveAdTime(long lastRemoveAdTime)
    {
        this.lastRemoveAdTime = lastRemoveAdTime;
        return this;
    }

    public DaliySPRemoveAd SetCountDownSecond(long countDownSecond)
    {
        this.countDownSecond = countDownSecond;
        return this;
    }
    
    public DaliySPRemoveAd IsCountDown(bool isCountDown)
    {
        this.isCountDown = isCountDown;
        return this;
    }
}
