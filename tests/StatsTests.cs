/*
 * Checks that the game's first launch reports device, visitor and login events to a stats host,
 * and that a relaunch on the same save folder reports no visitor event. _Wait polls the host's
 * received list and then drains it under its lock. The test runs its own host and afterwards sets
 * RGSDK_HOST_URL back to the shared host's url.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using StatsServer;
using Xunit;

public class StatsTests
{
    static KeyValuePair<string, Dictionary<string, string>>[] _Wait(StatsHost stats, int count)
    {
        var watch = Stopwatch.StartNew();
        // Gives up after 10 seconds and returns whatever arrived, so the key assertion then shows
        // the events actually received.
        while (stats.received.Count < count && watch.ElapsedMilliseconds < 10000)
        {
            Thread.Sleep(20);
        }
        // Waits a little longer after the count is reached, so any surplus event is included and
        // fails the equality check.
        Thread.Sleep(200);
        lock (stats.received)
        {
            var events = stats.received.ToArray();
            // Emptying the list means the relaunch's _Wait(stats, 2) counts only events sent after
            // this point.
            stats.received.Clear();
            return events;
        }
    }

    [Fact]
    public void FirstLaunchSendsThreeEventsAndTheNextNoVisitor()
    {
        // A host of its own, so that reports of earlier tests' launches do not reach it.
        string sharedUrl = TestGame.stats.url;
        using (var stats = StatsHost.StartOnFreePort())
        {
            try
            {
                TestGame.Launch();
                var events = _Wait(stats, 3);
                Assert.Equal(new[] { "/deviceInfo/", "/visitorInfo/", "/loginInfo/" }, events.Select(e => e.Key));
                Assert.NotEmpty(events[0].Value["gameName"]);
                Assert.Equal("10", events[0].Value["gameId"]);
                // The visitor event must name the same device as the deviceInfo event.
                Assert.Equal(events[0].Value["devNo"], events[1].Value["device"]);
                Assert.Equal("0", events[2].Value["type"]);

                TestGame.Relaunch();
                Assert.Equal(new[] { "/deviceInfo/", "/loginInfo/" }, _Wait(stats, 2).Select(e => e.Key));
            }
            finally
            {
                // Points later tests back at TestGame.stats, whatever the test's outcome.
                Environment.SetEnvironmentVariable("RGSDK_HOST_URL", sharedUrl);
            }
        }
    }
}
