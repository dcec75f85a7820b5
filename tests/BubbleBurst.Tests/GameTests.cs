using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Xunit;
using ZalviLor;

// The app, its settings and the console are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BubbleBurst.Tests
{
    /// <summary>
    /// Each test launches the app on the stand-in phone, as the start command does, and taps it.
    /// </summary>
    public class GameTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh phone and a fresh
        /// launch from the constructor.
        /// </summary>
        private Phone.Phone phone = new Phone.Phone();

        private StringWriter screen = new StringWriter();

        public GameTests()
        {
            // Output is redirected before Launch, so the menu printed at launch is captured too;
            // because Console is global, the tests must not run in parallel.
            Console.SetOut(screen);
            phone.Launch();
        }

        private PhoneApplicationFrame Frame
        {
            get { return ((App)Application.Current).RootFrame; }
        }

        /// <summary>
        /// Passes one line to the phone and returns what it printed.
        /// </summary>
        private string Tap(string line)
        {
            // Cleared first, so the returned text holds only what this one tap printed.
            screen.GetStringBuilder().Clear();
            phone.Input(line);
            return screen.ToString();
        }

        private Bubble[] Bubbles()
        {
            // Children are in screen order, so index row * 8 + column is the cell that 'ROW COL'
            // taps; the cast throws if a child is not a Bubble.
            return ((Panel)((BurstPage)Frame.Content).FindName("BubbleContainer")).Children.Cast<Bubble>().ToArray();
        }

        /// <summary>
        /// The 64 cells row by row, the given rows at the bottom: a colour's first letter, or '.'.
        /// </summary>
        private static string Board(params string[] bottomRows)
        {
            // For example, Board("RR......") gives 56 dots and then "RR......", so R fills row 7,
            // columns 0 and 1; input longer than 64 is not cut.
            return string.Concat(bottomRows).PadLeft(64, '.');
        }

        private void SetBoard(string board)
        {
            Bubble[] bubbles = Bubbles();
            for (int i = 0; i < 64; i++)
            {
                if (board[i] == '.')
                {
                    bubbles[i].Free();
                }
                else
                {
                    // Finds the colour by its first letter; First throws if no colour starts with
                    // it. The bubble's own position is passed back so it stays in its cell.
                    bubbles[i].Fill(new Tool().Colors.First(c => c[0] == board[i]), bubbles[i].GetPosition());
                }
            }
        }

        private string ReadBoard()
        {
            // The inverse of SetBoard, as long as no two colours share a first letter.
            return string.Concat(Bubbles().Select(b => b.IsFree ? '.' : b.GetColor()[0]));
        }

        [Fact]
        public void LaunchShowsTheMenuInTheRootFrame()
        {
            App app = (App)Application.Current;
            MainPage page = Assert.IsType<MainPage>(app.RootFrame.Content);

            Assert.Same(app.RootFrame, app.RootVisual);
            Assert.Equal(new object[] { "Play", "Instructions", "About", "High Scores" },
                new[] { "button1", "button2", "button3", "button4" }.Select(name => ((Button)page.FindName(name)).Content));
        }

        [Theory]
        [InlineData("Instructions", "== Bubble Burst ==", "The goal of the game is to clear all the bubbles.")]
        [InlineData("About", "== About ==", "Sam Carter")]
        public void MenuButtonShowsItsMessage(string button, string caption, string text)
        {
            string shown = Tap(button);

            Assert.Contains(caption, shown);
            Assert.Contains(text, shown);
            Assert.IsType<MainPage>(Frame.Content);
        }

        [Fact]
        public void PlayStartsAGameOfSixtyFourColouredBubbles()
        {
            Tap("Play");

            Assert.IsType<BurstPage>(Frame.Content);
            Assert.Equal(64, Bubbles().Length);
            Assert.All(Bubbles(), b => Assert.Contains(b.GetColor(), new Tool().Colors));
            Assert.DoesNotContain('.', ReadBoard());

            // Colour and run length are drawn apart, so some colour comes in runs of two and of three;
            // the first and last runs may be cut short.
            string[] runs = Regex.Matches(ReadBoard(), @"(.)\1*").Select(m => m.Value).ToArray();
            // Regex (.)\1* splits the board into maximal runs: "RRGGGR" gives "RR", "GGG" and "R".
            Assert.Contains(runs.Skip(1).SkipLast(1).GroupBy(run => run[0]), colour => colour.Select(run => run.Length).Distinct().Count() > 1);
        }

        [Fact]
        public void GroupsBurstFallAndShiftLeftUntilNoPairIsLeft()
        {
            // Zeros, so the 30 this game scores takes the first place. The first tap scores 20 for
            // three bubbles and the second scores 10 for the pair BB. After that, G stands alone
            // and the game ends.
            MainPage.settings["highScores"] = new int[5];
            Tap("Play");
            SetBoard(Board("GR......", "RRBB...."));

            // 61, 70 and 71 burst; G falls into 70, and columns 2 and 3 shift into 1 and 2.
            Tap("7 1");
            Assert.Equal(Board("GBB....."), ReadBoard());

            string shown = Tap("7 1");
            Assert.Contains("Game Over", shown);
            Assert.Contains("Your Score: 30", shown);
            Assert.IsType<MainPage>(Frame.Content);
            Assert.Equal(new[] { 30, 0, 0, 0, 0 }, (int[])MainPage.settings["highScores"]);
        }

        [Fact]
        public void GetRaiserScoresByGroupSize()
        {
            Tap("Play");
            BurstPage page = (BurstPage)Frame.Content;

            // Groups of 0 or 1 score nothing, and sizes 5 and 6 both give 200.
            Assert.Equal(new[] { 0, 0, 10, 20, 50, 200, 200 }, Enumerable.Range(0, 7).Select(page.GetRaiser));
        }

        [Fact]
        public void ALoneBubbleOrAnEmptyCellChangesNothing()
        {
            Tap("Play");
            SetBoard(Board("R.......", "GBBG...."));

            // G at 7 0 touches only R above and B to its right, so it forms no group; 5 0 is an
            // empty cell.
            Tap("7 0");
            Tap("5 0");

            Assert.Equal(Board("R.......", "GBBG...."), ReadBoard());
            Assert.IsType<BurstPage>(Frame.Content);
        }

        [Fact]
        public void ClearingTheLastGroupWinsAndRecordsTheScoreInItsPlace()
        {
            // The 10 goes in between 20 and 5, and the last entry, 1, drops off the table.
            MainPage.settings["highScores"] = new[] { 50, 20, 5, 3, 1 };
            Tap("Play");
            SetBoard(Board("RR......"));

            string shown = Tap("7 0");

            Assert.Contains("You win" + Environment.NewLine + "Your Score: 10", shown);
            Assert.IsType<MainPage>(Frame.Content);
            Assert.Equal(new[] { 50, 20, 10, 5, 3 }, (int[])MainPage.settings["highScores"]);
        }

        [Fact]
        public void HighScoresShowsTheTable()
        {
            MainPage.settings["highScores"] = new[] { 50, 20, 10, 5, 3 };

            string shown = Tap("High Scores");

            // The table is printed under its caption, one score per line, highest first.
            Assert.Contains(string.Join(Environment.NewLine, "== High Scores ==", "50", "20", "10", "5", "3"), shown);
        }
    }
}
