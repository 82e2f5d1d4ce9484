using System.Diagnostics;
using System.Linq;
using System.Threading;
using Xunit;

public class StatsTests
{
    /// <summary>Lets the reports of earlier launches arrive, then forgets them.</summary>
    static void _Settle()
    {
        int last = -1;
        while (last != TestGame.stats.received.Count)
        {
            last = TestGame.stats.received.Count;
            Thread.Sleep(300);
        }
        lock (TestGame.stats.received) TestGame.stats.received.Clear();
    }

    static string[] _WaitPaths(int count)
    {
        var watch = Stopwatch.StartNew();
        while (watch.ElapsedMilliseconds < 10000)
        {
            lock (TestGame.stats.received)
            {
                if (TestGame.stats.received.Count >= count)
                {
                    break;
                }
            }
            Thread.Sleep(20);
        }
        Thread.Sleep(200);
        lock (TestGame.stats.received)
        {
            return TestGame.stats.received.Select(r => r.Key).ToArray();
        }
    }

    [Fact]
    public void FirstLaunchSendsThreeEventsAndTheNextNoVisitor()
    {
        _Settle();
        TestGame.Launch();
        Assert.Equal(new[] { "/deviceInfo/", "/visitorInfo/", "/loginInfo/" }, _WaitPaths(3));
        var device = TestGame.stats.received[0].Value;
        Assert.Equal("pulljump", device["gameName"]);
        Assert.Equal("10", device["gameId"]);
        Assert.Equal("0", TestGame.stats.received[2].Value["type"]);

        _Settle();
        TestGame.Relaunch();
        Assert.Equal(new[] { "/deviceInfo/", "/loginInfo/" }, _WaitPaths(2));
    }
}
