/*
 * Converts between DateTime and Unix seconds, and formats times and offsets as strings with
 * unpadded fields. CheckRightTime also counts failed checks in a static counter.
 */
using System ;

public class GALBETIATime
{



    //現地時間になおす時間　Cです　Jpでは+9時間
    public static double GetTimeZoneOffSetSec()
    {
        return Math.Floor(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalSeconds);
    }
    //現地時間になおす時間　Cです　Jpでは+9時間
    public static string getTimeZoneOffSet()
    {
        // Adds the offset to the epoch and prints the clock part. +9 h gives "09:00:00", while -5
        // h lands on the previous day and prints "19:00:00".
        var local = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
        return UnixEpoch.Add(local).ToString("HH:mm:ss");
    }

    //一日の秒数
    public const double oneday = 86400;

    static public DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    static double toUnixTime(DateTime dateTime)
    {
        // Converts to UTC first and then floors, so the result is whole seconds since the epoch.
        dateTime = dateTime.ToUniversalTime();
        return Math.Floor(dateTime.Subtract(UnixEpoch).TotalSeconds);
    }

    static public double getNowTime()
    {
        return toUnixTime(DateTime.Now);
    }

    static public DateTime FromUnixTime(double unixTime)
    {
        return UnixEpoch.AddSeconds(unixTime);
    }

    static public string getStrHMS(double unixTime)
    {
        // Prints only minutes and seconds, unpadded, so 3725 gives "2:5" and the hour is dropped.
        return FromUnixTime(unixTime).ToString("m:s");
    }

    public static string strDataTime()
    {
        DateTime t = DateTime.Now;

        string str = String.Empty;
        str += t.Year + "/" + t.Month + "/" + t.Day + " ";
        str += t.Hour + ":" + t.Minute + ":" + t.Second;
        return str;
    }
    public static string strDataTime(DateTime t)
    {
        string str = String.Empty;
        str += t.Year + "/" + t.Month + "/" + t.Day + " ";
        str += t.Hour + ":" + t.Minute + ":" + t.Second;
        return str;
    }
    public static string GetTimeFromtDataTime(DateTime t)
    {
        string str = t.Hour + ":" + t.Minute + ":" + t.Second;
        return str;
    }
    public static string timeStringFromSec(int time)
    {

        // 3725 splits into 1 h, 2 m and 5 s, giving "1:2:5"; hours are not wrapped at 24.
        int s = time % 60;
        int m = (time / 60) % 60;
        int h = time / 3600;

        return h + ":" + m + ":" + s;
    }

    static public int MissRightTimeCount = 0;
    public static bool CheckRightTime(double t1, double t2)
    {
        // Returns true when the two values differ by at least 180; otherwise MissRightTimeCount
        // goes up by one.
        bool b = GALBETIAMath.adsSa(t1, t2) >= 180;
        if (!b)
            MissRightTimeCount++;
        return b;

    }
}
