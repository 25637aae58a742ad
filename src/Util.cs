/// <summary>
/// Formats seconds as m:ss.ss, e.g. 125.5 becomes "2:05.50".
/// </summary>
public static class Util
{
    public static string formatTimeFull(float time)
    {
        int minute = (int)(time / 60);
        float second = time - minute * 60;
        return minute.ToString() + ":" + second.ToString("00.00");
    }
}
