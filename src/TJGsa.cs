/// <summary>
/// Static pass-through to the TJ.GSA.Api analytics calls: events, timed event and page begin/end
/// pairs, level start/finish/fail, and pay, buy, use and bonus records. Param adds nothing to
/// TJ.GSA.Param and lets callers work with this type alone. Only Event has a shortcut that builds a
/// Param from an id. No state is kept here, and begin/end pairing is left to callers.
/// </summary>
public static class TJGsa
{
    public class Param : TJ.GSA.Param
    {
    }

    public static void Event(string id)
    {
        Event(new Param {id = id});
    }

    public static void Event(Param param)
    {
        TJ.GSA.Api.Event(param);
    }

    public static void EventBegin(Param param)
    {
        TJ.GSA.Api.EventBegin(param);
    }

    public static void EventEnd(Param param)
    {
        TJ.GSA.Api.EventEnd(param);
    }

    public static void PageBegin(Param param)
    {
        TJ.GSA.Api.PageBegin(param);
    }

    public static void PageEnd(Param param)
    {
        TJ.GSA.Api.PageEnd(param);
    }

    public static void LevelStart(Param param)
    {
        TJ.GSA.Api.LevelStart(param);
    }

    public static void LevelFinish(Param param)
    {
        TJ.GSA.Api.LevelFinish(param);
    }

    public static void LevelFail(Param param)
    {
        TJ.GSA.Api.LevelFail(param);
    }

    public static void Pay(Param param)
    {
        TJ.GSA.Api.Pay(param);
    }

    public static void Buy(Param param)
    {
        TJ.GSA.Api.Buy(param);
    }

    public static void Use(Param param)
    {
        TJ.GSA.Api.Use(param);
    }

    public static void Bonus(Param param)
    {
        TJ.GSA.Api.Bonus(param);
    }
}
