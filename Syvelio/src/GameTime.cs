/*
 * Reports Unix seconds from the device's UTC clock, and milliseconds since Init from Unity's
 * realtime counter; before Init runs, the interval counts from startup.
 */
using System;
using UnityEngine;

/// <summary>
/// 游戏时间: 服务器时间(秒, Unix 时间), 按本机时钟; 间隔毫秒从 Init 起算
/// </summary>
public class GameTime : Syvelio.Common.TSingleton<GameTime>
{
    private static readonly DateTime s_epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    private float initRealtime = 0;

    public void Init()
    {
        initRealtime = Time.realtimeSinceStartup;
    }

    public uint GetServerTime()
    {
        // The cast drops the fractional seconds, so 12.9 becomes 12.
        return (uint)GetServerTimeEx();
    }

    public double GetServerTimeEx()
    {
        return (DateTime.UtcNow - s_epoch).TotalSeconds;
    }

    public uint GetIntervalMsecond()
    {
        return (uint)((Time.realtimeSinceStartup - initRealtime) * 1000);
    }

    public static uint ConvertDateTimeInt(DateTime time)
    {
        return (uint)(time.ToUniversalTime() - s_epoch).TotalSeconds;
    }
}
