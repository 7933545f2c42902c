/*
 * Plays scene 4 against the computer through HostRun. Each match signs in, clicks playAI, then
 * drives gameController by call commands and the flip, switch and back buttons, waiting in game
 * seconds. Assertions read show's lines: the pieces on each square, start, home path and fort, the
 * move and specialMove numbers, and whether each button is on or off.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    // Scene 4 against the computer. Flips are made deterministic with UnityEngine.Random's seed;
    // where a test places pieces itself it first stops the 5 s flip timer.
    public class MatchTests
    {
        /// <summary>
        /// Every match starts from the same user and the playAI button; the given commands follow.
        /// </summary>
        static HostRun Match(params string[] then) =>
            new HostRun(new[] { HostRun.SignIn("player"), "click playAI" }.Concat(then).ToArray());

        /// <summary>
        /// A call command on the static class, as the host's call reaches types by full name.
        /// </summary>
        static string Seed(int seed) => "call UnityEngine.Random InitState " + seed;

        // Moves a piece by gameController's Networkmove: out of its start by the special move, then
        // steps along the path that move built.
        static string[] Place(string piece, int steps) =>
            new[] { "call gameController Networkmove " + piece + " -1", "wait 0.2", "call gameController Networkmove " + piece + " " + steps };

        [Fact]
        public void IdlePlayerAndComputerPlayToAResult()
        {
            // Waits up to 30 times 600 s for the result dialog, then expects exactly one of the
            // win and loose texts.
            var run = Match(Seed(1));
            string shown = "";
            for (int i = 0; i < 30 && !shown.Contains("dialog: animator show"); i++)
                shown = run.Do("wait 600", "show");
            Assert.Contains("dialog: animator show", shown);
            string winner = shown.Contains("win: text") ? "Red" : "Yellow";
            string colour = winner.ToLower();
            Assert.True(shown.Contains("win: text") != shown.Contains("loose: text"));
            string fort = shown.Split('\n').First(l => l.StartsWith("fort" + winner + ": pieces "));
            // For example "fortRed: pieces red2 red1 red4 red3" loses its first two words to
            // Skip(2) and sorts to red1 red2 red3 red4, so the winner's fort must hold all four
            // pieces.
            Assert.Equal(Enumerable.Range(1, 4).Select(n => colour + n), fort.Split(' ').Skip(2).OrderBy(p => p));
        }

        [Fact]
        public void OpenShellsGiveTheMoveNumbers()
        {
            var run = Match("call gameController stopWaitingforFlip");
            // The index is the number of open shells. For example, open 2 sends "true true false
            // false false false" and expects move 4 with specialMove 0; 1 and 5 open shells are
            // the cases that give a special move.
            string[] expected = { "12 0", "25 1", "4 0", "3 0", "2 0", "10 1", "6 0" };
            for (int open = 0; open <= 6; open++)
            {
                var faces = Enumerable.Range(0, 6).Select(i => i < open ? "true" : "false");
                string shown = run.Do("call gameController seaShellFlip false " + string.Join(" ", faces), "show");
                string[] numbers = expected[open].Split(' ');
                Assert.Contains("move: text \"" + numbers[0] + "\"", shown);
                Assert.Contains("specialMove: text \"" + numbers[1] + "\"", shown);
            }
        }

        [Fact]
        public void APieceLeavesItsStartOnlyByTheSpecialMove()
        {
            // Seed 3 flips a 3 with no special move, so with every red piece still in start the
            // move button stays off.
            string shown = Match(Seed(3), "click flip", "wait 1.5").Show();
            Assert.Contains("move: text \"3\"", shown);
            Assert.Contains("moveButton: image moveButton, button off", shown);
            Assert.Contains("redStart: pieces red1 red2 red3 red4", shown);

            // Seed 11 flips a special move. After the next flip red1 is expected on redHome8 with
            // the move button on, and after one more flip and 5 s on square15.
            var run = Match(Seed(11), "click flip", "wait 1.5");
            shown = run.Show();
            Assert.Contains("specialButton: image specialButton, button on", shown);
            Assert.Contains("moveButton: image moveButton, button off", shown);
            shown = run.Do("click flip", "wait 1", "show");
            Assert.Contains("redHome8: pieces red1", shown);
            Assert.Contains("moveButton: image moveButton, button on", shown);
            shown = run.Do("click flip", "wait 5", "show");
            Assert.Contains("square15: pieces red1", shown);
        }

        [Fact]
        public void LandingSendsOtherColoursHomeButNotOnSafeHouses()
        {
            var run = Match(new[] { "call gameController stopWaitingforFlip" }
                .Concat(Place("red1", 50)).Concat(Place("red2", 45)).Append("wait 8")
                .Concat(Place("yellow1", 13)).Concat(Place("yellow2", 18)).Concat(Place("red3", 50)).Append("wait 8").ToArray());
            string shown = run.Show();
            // The trailing newline checks yellow1 stands alone on square35. red2, placed 45 steps
            // out, is expected back in redStart behind red4.
            Assert.Contains("square35: pieces yellow1\n", shown);
            Assert.Contains("redStart: pieces red4 red2", shown);
            // square40 is a safe house, so red1, yellow2 and red3 share it and none is sent home.
            Assert.Contains("square40: pieces red1 yellow2 red3", shown);
        }

        [Fact]
        public void TheCrownShowsOnceAPieceReachesItsFort()
        {
            // red1 goes out by the special move (84 squares to its fort) and stops seven short;
            // red2 goes out by a normal move (74 squares) and reaches its fort.
            var run = Match(new[] { "call gameController stopWaitingforFlip" }.Concat(Place("red1", 76)).Append("wait 12").ToArray());
            string shown = run.Show();
            Assert.Contains("redHome2: pieces red1", shown);
            Assert.DoesNotContain("crown: image", shown);
            shown = run.Do("call gameController Networkmove red2 5", "wait 1", "call gameController Networkmove red2 69", "wait 12", "show");
            Assert.Contains("fortRed: pieces red2", shown);
            // Single checks that one crown line is shown, not one per piece or per landing.
            Assert.Single(shown.Split('\n'), l => l.StartsWith("crown: image"));
        }

        [Fact]
        public void ComputerLandsOnASafeHouseUnlessAnotherColourHoldsIt()
        {
            // The computer flips 3: yellow1 goes from square35 to square38, yellow2 from square37
            // to the safe square40.
            string Turn(params string[] blocker) => Match(new[] { "call gameController stopWaitingforFlip" }.Concat(blocker)
                .Concat(Place("yellow1", 13)).Concat(Place("yellow2", 15))
                .Concat(new[] { "wait 8", Seed(3), "call gameController changeTurn", "wait 4" }).ToArray()).Show();
            // With the safe square free, the computer is expected to move only yellow2 onto it and
            // leave yellow1 on square35.
            string free = Turn();
            Assert.Contains("square35: pieces yellow1", free);
            Assert.Contains("square40: pieces yellow2", free);
            // red1 on square40 blocks it, so the computer moves yellow1 to square38 instead, and
            // the newline shows red1 alone there.
            string blocked = Turn(Place("red1", 50));
            Assert.Contains("square38: pieces yellow1", blocked);
            Assert.Contains("square37: pieces yellow2", blocked);
            Assert.Contains("square40: pieces red1\n", blocked);
        }

        [Fact]
        public void FlipsOf0156KeepTheTurnAndOthersPassIt()
        {
            // Seed 6 keeps the turn, so the flip button is on again after 2 s. Seed 19 passes it,
            // and the computer brings yellow1 out of yellowStart.
            string kept = Match(Seed(6), "click flip", "wait 2").Show();
            Assert.Contains("flip: image flip, button on", kept);

            string passed = Match(Seed(19), "click flip", "wait 5").Show();
            Assert.Contains("flip: image flip, button off", passed);
            Assert.Contains("yellowStart: pieces yellow2 yellow3 yellow4", passed);
        }

        [Fact]
        public void SwitchSkipsPiecesThatCannotMove()
        {
            // red4 is already out. The seeded flip of 3 cannot move a piece from start, so switch
            // is expected to pick red4, which goes to square8 while red1 to red3 stay in start.
            var run = Match(new[] { "call gameController stopWaitingforFlip" }.Concat(Place("red4", 15))
                .Concat(new[] { "wait 3", Seed(3), "click flip", "wait 1.5", "click switch", "click flip", "wait 1" }).ToArray());
            string shown = run.Show();
            Assert.Contains("square8: pieces red4", shown);
            Assert.Contains("redStart: pieces red1 red2 red3\n", shown);
        }

        [Fact]
        public void BackAsksBeforeLeavingTheMatch()
        {
            // Back only opens the quit dialog. No hides it, and back followed by Yes returns to
            // the dashboard with the starting 6000 coins.
            var run = Match("click back");
            string shown = run.Show();
            Assert.Contains("quit: text", shown);
            Assert.Contains("Yes: image Yes, button on", shown);
            shown = run.Do("click No", "show");
            Assert.Contains("dialog: animator hide", shown);
            Assert.DoesNotContain("quit: text", shown);
            shown = run.Do("click back", "click Yes", "show");
            Assert.Contains("coins: text \"6000\"", shown);
        }
    }
}
