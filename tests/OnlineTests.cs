/*
 * Drives scripted runs of several devices through HostRun. Each test builds script lines (device
 * switches, clicks, waits, sign-ins and calls into UnityEngine or gameController), then feeds more
 * lines through Do and checks the text returned by Do or Show. Online builds the shared
 * sign-in-and-join sequence, so tests differ only in device, user, room and player count. When
 * several devices are shown, output lines carry a device-number prefix, which is why the checks
 * look for text like "2: RedNameText". Seeding UnityEngine.Random per device makes the flips
 * repeatable.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Tests
{
    // Devices of one host run going online: room choice, matchmaking and the match between them.
    public class OnlineTests
    {
        // A device signs in as the user (its name set as the sign-in scene would), goes online and
        // picks a room, and the player count where it is not two.
        static string[] Online(string device, string user, string room, int players = 2)
        {
            var lines = new List<string> { "device " + device, "call UnityEngine.PlayerPrefs SetString UserName " + user, HostRun.SignIn(user), "click playOnline", "wait 1" };
            // Two players needs no tap, so only other counts add a click; for example, players 3
            // adds "click 3".
            if (players != 2)
                lines.Add("click " + players);
            // The room is tapped after the player count, then play, then a one-second wait for the
            // join.
            lines.AddRange(new[] { "click " + room, "click playButton", "wait 1" });
            return lines.ToArray();
        }

        [Fact]
        public void TwoDevicesWithTheSameStakeMeetInOneMatch()
        {
            var run = new HostRun(Online("1", "alice", "room1"));
            // A lone first device waits as 1 of 2.
            Assert.Contains("room: text \"waiting for player 1/2\"", run.Show());
            run.Do(Online("2", "bob", "room1"));
            // The current device is still 2 after its Online lines, so the first show is device
            // 2's and the second is device 1's.
            string shown = run.Do("wait 3", "show", "device 1", "show");
            Assert.Contains("2: RedNameText: text \"alice\"", shown);
            Assert.Contains("2: YellowNameText: text \"bob\"", shown);
            Assert.Contains("1: YellowNameText: text \"bob\"", shown);
            run.Do("click back", "click Yes", "click logout", HostRun.SignIn("alice"));
            Assert.Contains("coins: text \"4000\"", run.Show());
        }

        [Fact]
        public void AMatchBetweenTwoDevicesPaysTheWinner()
        {
            // Device 2 is current after the joins, so it is seeded with 2 before device 1 is
            // seeded with 1.
            var run = new HostRun(Online("1", "alice", "room1").Concat(Online("2", "bob", "room1"))
                .Concat(new[] { "call UnityEngine.Random InitState 2", "device 1", "call UnityEngine.Random InitState 1" }).ToArray());
            string shown = "";
            // The loop polls both devices for up to 30 rounds of 600 seconds and stops once either
            // device shows a win text.
            for (int i = 0; i < 30 && !shown.Contains("win: text"); i++)
                shown = run.Do("wait 600", "device 1", "show", "device 2", "show");
            Assert.Contains("win: text \"You won 4000and 500 experience\"", shown);
            Assert.Contains("loose: text \"You lost\\nYou're second, you received 250 experience\"", shown);
            // The device prefix on the win line tells who won.
            string winner = shown.Contains("1: win: text") ? "alice" : "bob", loser = winner == "alice" ? "bob" : "alice";
            shown = run.Do("device 1", "click OK", "device 2", "click OK", "click logout", HostRun.SignIn("bob"), "show");
            // Bob signs in on device 2. He has 8000 coins if he won (4000 plus the 4000 prize) and
            // 4000 if he lost.
            Assert.Contains("2: coins: text \"" + (winner == "bob" ? 8000 : 4000) + "\"", shown);
        }

        [Fact]
        public void OnlyUnlockedRoomsTakeATapAndOneShowsChosen()
        {
            var run = new HostRun(HostRun.SignIn("chooser"), "click playOnline", "wait 1");
            // A new user cannot pick room3, and Do returns the refusal text.
            Assert.Contains("room3 takes no tap", run.Do("click room3"));
            string shown = run.Do("click room2", "click room1", "show");
            // After tapping room2 and then room1, exactly one room shows as chosen.
            Assert.Single(shown.Split('\n'), l => l.StartsWith("check: image chosen"));
            // A second tap on room1 leaves none chosen, and play then goes neither to a connection
            // nor to waiting.
            shown = run.Do("click room1", "click playButton", "wait 1", "show");
            Assert.DoesNotContain("check: image chosen", shown);
            Assert.DoesNotContain("Connected:", shown);
            Assert.DoesNotContain("waiting for player", shown);
        }

        [Fact]
        public void AnotherStakeOrPlayerCountMakesANewRoom()
        {
            // room0 has a different stake, so bob waits alone.
            var run = new HostRun(Online("1", "alice", "room1").Concat(Online("2", "bob", "room0")).ToArray());
            Assert.Contains("2: room: text \"waiting for player 1/2\"", run.Show());
            // Same room but three players, so carol opens a room of her own.
            run.Do(Online("3", "carol", "room1", 3));
            Assert.Contains("3: room: text \"waiting for player 1/3\"", run.Show());
        }

        [Fact]
        public void ThreeDevicesSitInJoinOrderAndTakeTurnsThroughTheMaster()
        {
            var run = new HostRun(Online("1", "alice", "room1", 3).Concat(Online("2", "bob", "room1", 3)).Concat(Online("3", "carol", "room1", 3)).ToArray());
            string shown = run.Do("wait 3", "show");
            // Seats follow join order: red, yellow, green.
            Assert.Contains("3: RedNameText: text \"alice\"", shown);
            Assert.Contains("3: YellowNameText: text \"bob\"", shown);
            Assert.Contains("3: GreenNameText: text \"carol\"", shown);
            // Each idle device flips when its 5 s run out; seeded, red flips 3 open shells,
            // yellow 2 and green 4, so device 1's move numbers tell the order of the turns.
            run.Do("device 2", "call UnityEngine.Random InitState 1", "device 3", "call UnityEngine.Random InitState 24", "device 1", "call UnityEngine.Random InitState 3");
            var moves = new List<string>();
            // Up to 60 half-second polls collect each new non-empty move value shown on device 1.
            for (int i = 0; i < 60 && moves.Count < 3; i++)
            {
                string move = run.Do("wait 0.5", "show").Split('\n').First(l => l.StartsWith("1: move: text"));
                if (move != "1: move: text \"\"" && !moves.Contains(move))
                    moves.Add(move);
            }
            // By the seeded counts, 3, 4, 2 means red moved, then green, then yellow.
            Assert.Equal(new[] { "3", "4", "2" }.Select(n => "1: move: text \"" + n + "\""), moves);
        }

        [Fact]
        public void BackLeavesTheServerForTheDashboard()
        {
            var run = new HostRun(Online("1", "alice", "room1"));
            string shown = run.Do("click back", "wait 2", "show");
            Assert.Contains("coins: text \"6000\"", shown);
            Assert.DoesNotContain("waiting for player", shown);
        }

        [Fact]
        public void PlayersLeftAfterADepartureAreRankedOnceEach()
        {
            // The third device leaves after 300 seconds, and the other two are shown.
            var run = new HostRun(Online("1", "alice", "room1", 3).Concat(Online("2", "bob", "room1", 3)).Concat(Online("3", "carol", "room1", 3))
                .Concat(new[] { "wait 300", "click back", "click Yes", "wait 1", "device 1", "show", "device 2", "show" }).ToArray());
            string shown = run.Do("device 1", "show", "device 2", "show");
            var ranks = new[] { "You won 6000and 500 experience", "You're second, you received 250 experience", "You're third, you received 125 experience" };
            // Splitting on each rank text counts how often it occurs across both devices' output.
            var counts = ranks.Select(r => shown.Split(r).Length - 1).ToArray();
            // Two players remain, so two ranks appear in total, and no rank appears more than
            // once.
            Assert.Equal(2, counts.Sum());
            Assert.True(counts.All(c => c <= 1));
        }

        [Fact]
        public void FourPlayersLeftByOneAreRankedByTheStepsStillToGo()
        {
            // Steps still to go: red 324, yellow 329, blue 334, and green, who leaves, 335.
            var run = new HostRun(new[] { "1", "2", "3", "4" }.SelectMany(d => Online(d, "player" + d, "room1", 4)).ToArray());
            // Device 3 sits at green, so its back and Yes is the departure. The Networkmove calls
            // on red, yellow and blue set up the steps noted above.
            run.Do("wait 2", "device 1", "call gameController stopWaitingforFlip", "call gameController Networkmove red1 -1",
                "device 2", "call gameController Networkmove yellow1 -1", "device 4", "call gameController Networkmove blue1 -1", "wait 0.2",
                "device 1", "call gameController Networkmove red1 10", "device 2", "call gameController Networkmove yellow1 5", "wait 2",
                "device 3", "click back", "click Yes", "wait 1");
            string shown = run.Do("device 1", "show", "device 2", "show", "device 4", "show");
            // Red has the fewest steps left (324) and wins 8000 with four players. Two players
            // paid 4000 and three paid 6000, so the prize is 2000 per player.
            Assert.Contains("1: win: text \"Network error\\nYou won 8000and 500 experience\"", shown);
            Assert.Contains("2: loose: text \"Network error\\nYou lost\\nYou're second, you received 250 experience\"", shown);
            Assert.Contains("4: loose: text \"Network error\\nYou lost\\nYou're third, you received 125 experience\"", shown);
        }

        [Fact]
        public void ADeviceLeftAloneShowsANetworkError()
        {
            var run = new HostRun(Online("1", "alice", "room1").Concat(Online("2", "bob", "room1")).ToArray());
            string shown = run.Do("wait 3", "click back", "click Yes", "device 1", "wait 1", "show");
            // Once bob leaves, alice is alone and gets a network error and a loss with no rank.
            Assert.Contains("1: loose: text \"Network error\\nYou lost\\n\"", shown);
        }
    }
}
