/*
 * Holds a daily home gift record: the daily gift count, how many have been given, a list of
 * interval seconds, and two long timestamps for the last daily check and the gift cooldown. It can
 * be filled by the full constructor, or built empty and set through chained methods. Each of those
 * methods assigns one field and returns the same instance. The interval list is stored by
 * reference.
 */
using System.Collections.Generic;

public class DaliyHomeGift
{
    public int dailyGiftNum;
    public long lastDailyCheckDate;
    public List<int> intervalsecond;
    public int currentNum;
    public long lastGiftCoolTime;

    public DaliyHomeGift(int dailyGiftNum, List<int> intervalsecond, int currentNum, long lastGiftCoolTime, long lastDailyCheckDate)
    {
        this.dailyGiftNum = dailyGiftNum;
        this.intervalsecond = intervalsecond;
        this.currentNum = currentNum;
        this.lastGiftCoolTime = lastGiftCoolTime;
        this.lastDailyCheckDate = lastDailyCheckDate;
    }

    public DaliyHomeGift()
    {
    }


    public DaliyHomeGift DailyGiftNum(int dailyGiftNum)
    {
        this.dailyGiftNum = dailyGiftNum;
        return this;
    }

    public DaliyHomeGift LastDailyCheckDate(long lastDailyCheckDate)
    {
        this.lastDailyCheckDate = lastDailyCheckDate;
        return this;
    }

    public DaliyHomeGift Intervalsecond(List<int> intervalsecond)
    {
        this.intervalsecond = intervalsecond;
        return this;
    }

    public DaliyHomeGift CurrentNum(int currentNum)
    {
        this.currentNum = currentNum;
        return this;
    }

    public DaliyHomeGift LastGiftCoolTime(long lastGiftCoolTime)
    {
        this.lastGiftCoolTime = lastGiftCoolTime;
        return this;
    }
}
