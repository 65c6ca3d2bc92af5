/*
 * Exercises the Tools tab, which the constructor opens for every test: dice rolls with their
 * history, the coin flip, and value trackers with their premium limit. Lines reads the screen as
 * trimmed lines. Trackers keeps the rows that start with "- Name:" and takes the field after the
 * first " | ", such as "50 >".
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Dradavex.MyBoardGameCollection.Tests
{
    public class ToolTests : AppTest
    {
        public ToolTests() => Phone.Tap("Tools");

        List<string> Lines => Phone.Read().Lines.Select(l => l.Trim()).ToList();

        List<string> Trackers => Lines.Where(l => l.StartsWith("- Name:")).Select(l => l.Split(" | ")[1]).ToList();

        [Fact]
        public void DiceRollFromTheirBagsAndTheHistoryPutsTheNewestFirst()
        {
            Phone.Tap("Dice");
            var rolls = new List<int>();
            for (var i = 0; i < 16; i++)
            {
                Phone.Tap("d6");
                // The rolled value shows as a line like "4 >", and Single requires exactly one
                // such line.
                var value = Lines.Select(l => Regex.Match(l, @"^(\d+) >$")).Single(m => m.Success).Groups[1].Value;
                // Inserting at the front mirrors the history, which lists the newest roll first.
                rolls.Insert(0, int.Parse(value));
                Phone.Tap(i % 2 == 0 ? "Close" : value);
            }
            // 16 draws from a bag of three of each value (refilled at two left): each value shows one to three times.
            Assert.All(Enumerable.Range(1, 6), v => Assert.InRange(rolls.Count(r => r == v), 1, 3));
            // The whole history is one line, such as "3 (1d6), 5 (1d6), …" across all 16 rolls.
            Assert.Contains(string.Join(", ", rolls.Select(r => r + " (1d6)")), Lines);

            Phone.Tap("Coin flip");
            // Heads or tails: the other side is greyed.
            Assert.Single(Lines, l => l.StartsWith("[HeadsLabel] (greyed)") || l.StartsWith("[TailsLabel] (greyed)"));
            // The flip shows 1 or 2 in d2 notation, followed by the earlier d6 entries.
            Assert.Matches(@"^[12] \(1d2\), \d", Lines.Single(l => l.Contains("(1d2)")));
            Phone.Tap("Close");
        }

        [Fact]
        public void TrackersChangeStayWhenLeftAndAThirdIsPremium()
        {
            Phone.Tap("tracker");
            // A new tracker starts at 50; +5 and then -1 give 54.
            Assert.Equal(new[] { "50 >" }, Trackers);
            Phone.Tap("+5");
            Phone.Tap("-1");
            // The change is recorded 3 s after the last tap; the tracker stays.
            Thread.Sleep(3500);
            Assert.Equal(new[] { "54 >" }, Trackers);
            Phone.Tap("54");
            // Tapping the value opens a prompt, and answering 60 sets it; fab then adds a tracker
            // at 0.
            Phone.Answer("60");
            Phone.Tap("fab");
            Assert.Equal(new[] { "60 >", "0 >" }, Trackers);
            Phone.Tap("Delete#2");
            Assert.Equal(new[] { "60 >" }, Trackers);

            Phone.Tap("fab");
            // The tracker added just before leaving is still there when the page is opened again.
            Phone.Back();
            Phone.Tap("tracker");
            Assert.Equal(new[] { "60 >", "0 >" }, Trackers);
            Phone.Tap("fab");
            // Asking for a third tracker shows the premium offer and adds nothing.
            Assert.Contains("Upgrade to premium", Lines);
            Assert.Equal(2, Trackers.Count);
            Phone.Tap("Close");
        }
    }
}
