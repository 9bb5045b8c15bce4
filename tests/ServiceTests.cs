/*
 * Checks two services on a fresh engine: WebTime reading the current Unix time from a local
 * TimeServer that stands in for the public host, and the KTPlay reward callback adding clovers and
 * coins to DateCtrl.
 */
using System;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class ServiceTests
{
    private static string Fetch(int? daysAhead)
    {
        EngineFixture.Fresh();
        // With no daysAhead, no server is started and the host maps to a local port this test
        // never opens, so the fetch is expected to yield "0".
        TimeServer server = daysAhead.HasValue ? TimeServer.Start(daysAhead.Value) : null;
        Engine.HostMap["www.hko.gov.hk"] = server != null ? "127.0.0.1:" + server.Port : "127.0.0.1:9";
        string answer = null;
        new GameObject("sign").AddComponent<WebTime>().GetCurrentTime(a => answer = a);
        // A tenth of a simulated second lets the callback fire; if it doesn't, answer stays null.
        Engine.Run(0.1f);
        if (server != null) server.Stop();
        return answer;
    }

    [Fact]
    public void WebTimeGetsTodayFromTheTimeServerOrZeroWithoutIt()
    {
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        Assert.InRange(long.Parse(Fetch(0)), now - 5, now + 5);
        // Each answer may be off by up to 5 seconds, and one day ahead shifts the window by 86400
        // seconds.
        Assert.InRange(long.Parse(Fetch(1)), now + 86400 - 5, now + 86400 + 5);
        Assert.Equal("0", Fetch(null));
    }

    [Fact]
    public void KTPlayRewardsAddCloversAndCoins()
    {
        MainFixture.Load();
        int clover = DateCtrl.Clover, coin = DateCtrl.Coin;
        // The event name comes before the pipe, and the comma-separated key=value pairs after it
        // are added onto the existing totals.
        LORVOTEC.Instance.onKTPlay("kKTPlayDidDisPatchRewardsViewEvent|clover=5,coin=300");
        Assert.Equal(clover + 5, DateCtrl.Clover);
        Assert.Equal(coin + 300, DateCtrl.Coin);
    }
}
