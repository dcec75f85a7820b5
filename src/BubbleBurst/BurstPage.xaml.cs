/*
 * Runs the bubble game page. It builds an 8-by-8 grid of Bubble buttons, fills it with colour runs
 * from Generator, and handles taps. A tap on a filled bubble collects its same-coloured neighbours
 * into the Tool's shared PositionsToClean list, frees them, lets the remaining content fall down
 * and slide left, and adds to the score. When the grid is empty or no move is left, it shows a
 * message, updates the high scores and navigates back. Cells are addressed by two-digit strings,
 * row then column, and the Bubble controls never move; only their colour, background and free flag
 * are copied between them.
 */
using System;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Brabbles;
using Microsoft.Phone.Controls;

namespace BubbleBurst
{
    public partial class BurstPage : PhoneApplicationPage
    {
        /// <summary>
        /// Holds the score, the colour-run state and the PositionsToClean list that the search
        /// methods fill and that PlayButton and checkMoves read.
        /// </summary>
        private ZalviLor.Tool tool = new ZalviLor.Tool();

        public BurstPage()
        {
            InitializeComponent();
            InitializeBubbles();
            // FillGrid walks BubbleContainer's children, so it must follow InitializeBubbles or
            // nothing gets coloured.
            FillGrid();
        }

        /// <summary>
        /// Adds 64 free, uncoloured bubbles in row-major order, with rows x and columns y from 0 to
        /// 7, each tagged with its position string; colours come later from FillGrid.
        /// </summary>
        public void InitializeBubbles()
        {
            string pos = "";

            for (int x = 0; x < 8; x++)
            {
                for (int y = 0; y < 8; y++)
                {
                    // The position is the row digit followed by the column digit, so row 3, column
                    // 5 gives "35"; every parser reads one character for each coordinate, so a
                    // side longer than 10 would break this format.
                    pos = x.ToString() + y.ToString();

                    ZalviLor.Bubble bubble = new ZalviLor.Bubble();

                    bubble.SetPos(pos);

                    bubble.BorderThickness = new Thickness(0, 0, 0, 0);
                    bubble.Width = 57;
                    bubble.Height = 75;
                    bubble.Click += new RoutedEventHandler(BurstBubble);


                    BubbleContainer.Children.Add(bubble);
                }
            }
        }

        public void BurstBubble(Object sender, RoutedEventArgs e)
        {
            ZalviLor.Bubble burst = (ZalviLor.Bubble)sender;
            // Freed cells have no colour, so taps on them are ignored.
            if (!burst.GetState())
            {
                PlayButton(burst.GetPosition(), burst.GetColor());
            }
        }

        /// <summary>
        /// Handles one tap in a fixed order: search, clear, collapse, score, then test for the end
        /// of the game; the end checks must see the grid after gravity and the left shift.
        /// </summary>
        public void PlayButton(String pos, string color)
        {
            // The list is shared with checkMoves, so it must be emptied before each search.
            tool.PositionsToClean.Clear();
            CheckSides(pos, color);

            // The tapped cell is added only if at least one neighbour matched, so a lone bubble
            // never bursts and scores nothing.
            if (tool.PositionsToClean.Count > 0)
            {
                tool.PositionsToClean.Add(pos);
            }

            // The search can reach one cell along two paths, e.g. the cell up and to the left of
            // the tap is found both by the upward walk's left scan and by the leftward walk's
            // upward scan; Distinct keeps hitCounts equal to the number of cells actually cleared.
            tool.PositionsToClean = tool.PositionsToClean.Distinct().ToList();
            int hitCounts = 0;
            foreach (string s in tool.PositionsToClean)
            {
                hitCounts++;
                clearButton(s);
            }

            // Content first falls within each column, then empty columns are closed up from the
            // right.
            MoveGridDown();
            MoveGridLeft();
            AddToScore(hitCounts);
            // Clearing every cell wins; otherwise the game ends when no filled bubble has a
            // same-coloured neighbour. Either way the score is offered to the high-score table
            // before returning to the previous page.
            if (GridIsEmpty())
            {
                MessageBox.Show("You win" + Environment.NewLine + "Your Score: " + tool.Score.ToString(), "Game Over", MessageBoxButton.OK);
                checkHighScores(tool.Score);
                NavigationService.GoBack();
            }
            else if (!thereAreMoves())
            {
                MessageBox.Show("Game Over Sucker!" + Environment.NewLine + "Your Score: " + tool.Score.ToString(), "Game Over", MessageBoxButton.OK);
                checkHighScores(tool.Score);
                NavigationService.GoBack();
            }
        }

        /// <summary>
        /// Keeps a five-slot descending table in the isolated storage settings under "highScores",
        /// creating it on first use. The new score goes in front of the first entry it equals or
        /// beats, e.g. 30 into [50,30,20,0,0] lands at index 1 and gives [50,30,30,20,0]. A score
        /// below all five entries is dropped. The settings are saved whether or not the table
        /// changed.
        /// </summary>
        public void checkHighScores(int scor)
        {
            if (MainPage.settings.Contains("highScores"))
            {
                int[] score = (int[])MainPage.settings["highScores"];

                for (int a = 0; a < score.Length; a++)
                {
                    if (score[a] <= scor)
                    {
                        insertHereAndMoveBelow(a, ref score, scor);
                        break;
                    }
                }
            }
            else
            {
                // A new table starts with five zeros, so the first score ever recorded, even 0,
                // takes slot 0.
                int[] hs = new int[5];
                MainPage.settings["highScores"] = hs;

                for (int b = 0; b < hs.Length; b++)
                {
                    if (hs[b] <= scor)
                    {
                        insertHereAndMoveBelow(b, ref hs, scor);
                        break;
                    }
                }
            }

            MainPage.settings.Save();

        }


        /// <summary>
        /// Walks from the last slot back to index, copying each slot from the one above it, so
        /// entries from index down move one place and the last entry falls off; then it writes
        /// score at index. index must lie within values; an index of values.Length - 1 just
        /// overwrites the last slot.
        /// </summary>
        public void insertHereAndMoveBelow(int index, ref int[] values, int score)
        {
            for (int b = values.Length - 1; b >= index; b--)
            {
                if (b != index)
                {
                    values[b] = values[b - 1];
                }
                else
                {
                    values[index] = score;
                }
            }
        }


        /// <summary>
        /// Frees the bubble at pos, which sets its free flag and clears its colour and image; a
        /// position that matches no bubble is ignored.
        /// </summary>
        public void clearButton(string pos)
        {
            foreach (ZalviLor.Bubble bb in BubbleContainer.Children)
            {
                if (bb.GetPosition() == pos)
                {
                    bb.Background = null;
                    bb.Free();
                }
            }
        }

        /// <summary>
        /// Searches outward from pos in all four directions for cells of the same colour, recording
        /// filled ones in PositionsToClean. Each direction walks straight while the colour matches,
        /// and from each cell it reaches it also scans straight along the perpendicular line. A
        /// cell reachable only by a path with more turns than that is not collected.
        /// </summary>
        public void CheckSides(string pos, string color)
        {
            checkUp(pos, color);
            checkDown(pos, color);
            checkLeft(pos, color);
            checkright(pos, color);
        }

        /// <summary>
        /// Runs the same four searches as CheckSides.
        /// </summary>
        public void CheckAgain(string pos, string color)
        {
            checkUp(pos, color);
            checkDown(pos, color);
            checkLeft(pos, color);
            checkright(pos, color);
        }

        /// <summary>
        /// Moves up one row at a time (lower x) while the colour matches, scanning left and right
        /// along each matched row before continuing. Example: tapping red "44" with red "34", red
        /// "33" and blue "32" collects 34 and then 33, and the left scan stops at 32.
        /// </summary>
        public void checkUp(string pos, string color)
        {

            // Each coordinate is a single character of the position string.
            int x = int.Parse(pos.Substring(0, 1));
            int y = int.Parse(pos.Substring(1, 1));

            // Without this bound, row -1 would yield "-14", whose first character "-" makes
            // int.Parse throw in checkBlock.
            if (x - 1 >= 0)
            {
                string newpos = (x - 1).ToString() + y.ToString();

                if (checkBlock(newpos, color))
                {
                    checkright2(newpos, color);
                    checkLeft2(newpos, color);
                    checkUp(newpos, color);
                }
            }


        }

        /// <summary>
        /// Straight-line variant with no side scans: it follows the column upward while the colour
        /// matches, and the leftward and rightward walks use it.
        /// </summary>
        public void checkUp2(string pos, string color)
        {
            int x = int.Parse(pos.Substring(0, 1));
            int y = int.Parse(pos.Substring(1, 1));

            if (x - 1 >= 0)
            {
                string newpos = (x - 1).ToString() + y.ToString();

                if (checkBlock(newpos, color))
                {
                    checkUp2(newpos, color);
                }
            }
        }


        /// <summary>
        /// Mirror of checkUp going down toward row 7, with the same left and right scans at each
        /// step.
        /// </summary>
        public void checkDown(string pos, string color)
        {
            int x = int.Parse(pos.Substring(0, 1));
            int y = int.Parse(pos.Substring(1, 1));

            if (x + 1 <= 7)
            {
                string newpos = (x + 1).ToString() + y.ToString();

                if (checkBlock(newpos, color))
                {
                    checkright2(newpos, color);
                    checkLeft2(newpos, color);

                    checkDown(newpos, color);
                }
            }
        }

        public void checkDown2(string pos, string color)
        {
            int x = int.Parse(pos.Substring(0, 1));
            int y = int.Parse(pos.Substring(1, 1));

            if (x + 1 <= 7)
            {
                string newpos = (x + 1).ToString() + y.ToString();

                if (checkBlock(newpos, color))
                {
                    checkDown2(newpos, color);
                }
            }
        }


        /// <summary>
        /// Walks left toward column 0 while the colour matches, scanning each matched column up and
        /// down with the straight variants.
        /// </summary>
        public void checkLeft(string pos, string color)
        {

            int x = int.Parse(pos.Substring(0, 1));
            int y = int.Parse(pos.Substring(1, 1));

            if (y - 1 >= 0)
            {
                string newpos = x.ToString() + (y - 1).ToString();

                if (checkBlock(newpos, color))
                {
                    checkDown2(newpos, color);
                    checkUp2(newpos, color);

                    checkLeft(newpos, color);
                }
            }
        }

        public void checkLeft2(string pos, string color)
        {

            int x = int.Parse(pos.Substring(0, 1));
            int y = int.Parse(pos.Substring(1, 1));

            if (y - 1 >= 0)
            {
                string newpos = x.ToString() + (y - 1).ToString();

                if (checkBlock(newpos, color))
                {
                    checkLeft2(newpos, color);
                }
            }
        }

        /// <summary>
        /// Mirror of checkLeft going right toward column 7.
        /// </summary>
        public void checkright(string pos, string color)
        {
            int x = int.Parse(pos.Substring(0, 1));
            int y = int.Parse(pos.Substring(1, 1));

            if (y + 1 <= 7)
            {
                string newpos = x.ToString() + (y + 1).ToString();

                if (checkBlock(newpos, color))
                {
                    checkDown2(newpos, color);
                    checkUp2(newpos, color);

                    checkright(newpos, color);
                }
            }
        }

        public void checkright2(string pos, string color)
        {
            int x = int.Parse(pos.Substring(0, 1));
            int y = int.Parse(pos.Substring(1, 1));

            if (y + 1 <= 7)
            {
                string newpos = x.ToString() + (y + 1).ToString();

                if (checkBlock(newpos, color))
                {
                    checkright2(newpos, color);
                }
            }
        }

        /// <summary>
        /// Returns true when the bubble at pos has the search colour, ignoring case, and records
        /// the position only if that bubble is filled. A freed bubble's colour is cleared, so it
        /// matches only a cleared search colour, as when checkMoves starts from an empty cell; such
        /// matches keep the walk going but add nothing. Returns false for a different colour or a
        /// position with no bubble.
        /// </summary>
        public bool checkBlock(string pos, string color)
        {

            int x = int.Parse(pos.Substring(0, 1));
            int y = int.Parse(pos.Substring(1, 1));
            //loop to find the required bubble.

            foreach (ZalviLor.Bubble bb in BubbleContainer.Children)
            {
                if (bb.GetPosition() == pos)
                {

                    if (bb.GetColor().ToLower() == color.ToLower())
                    {
                        if (!bb.IsFree)
                        {
                            tool.PositionsToClean.Add(pos);
                        }
                        return true;
                    }
                    else
                    {
                        break;
                    }

                }

            }

            return false;
        }

        /// <summary>
        /// Draws new Generator values until the colour index differs from the current one, so
        /// consecutive runs in fill order never share a colour. Random.Next excludes its upper
        /// bound, so Generator gives indices 1 to 4 and run lengths of 1 or 2, and each retry has a
        /// 3 in 4 chance of succeeding.
        /// </summary>
        public void SetColor()
        {
            tool.Generator = new Generator();


            if (tool.Generator.Read()[0] != tool.CurrentColor)
            {
                tool.Occurance = tool.Generator.Read()[1];
                tool.CurrentColor = tool.Generator.Read()[0];

            }
            else
            {
                SetColor();
            }
        }

        /// <summary>
        /// Starts a fresh run and repaints every bubble in container order, so runs follow the rows
        /// and wrap onto the next row; tool.Score is left unchanged.
        /// </summary>
        public void FillGrid()
        {
            SetColor();
            foreach (ZalviLor.Bubble bb in BubbleContainer.Children)
            {
                setBackground(bb);
            }
        }


        /// <summary>
        /// Paints one bubble with the current colour while the run has cells left; otherwise it
        /// starts a new run first. That new run's first cell is painted without a decrement, so
        /// every run after the first is one cell longer than its drawn length: with drawn lengths 2
        /// then 1, the cells go A, A, B, B.
        /// </summary>
        public void setBackground(ZalviLor.Bubble bb)
        {

            if (tool.Occurance != 0)
            {
                tool.Occurance--;

                // Fill also rewrites the bubble's own position and marks it filled.
                bb.Fill(tool.Colors[tool.CurrentColor], bb.GetPosition());
            }
            else
            {
                SetColor();
                bb.Fill(tool.Colors[tool.CurrentColor], bb.GetPosition());
            }
        }

        /// <summary>
        /// Lets content fall toward row 7. Each pass walks row pairs from the top and moves a cell
        /// into an empty cell directly below it, freeing the source. One pass drops the lowest
        /// floating group to the bottom, and the seven passes let stacked cells settle too.
        /// Example: a column filled only in rows 0 and 1 ends with content in rows 6 and 7 after
        /// two passes.
        /// </summary>
        public void MoveGridDown()
        {
            for (int row = 7; row > 0; row--)
            {
                for (int previousRow = 0; previousRow < 7; previousRow++)
                {
                    for (int column = 0; column <= 7; column++)
                    {
                        string pos = previousRow.ToString() + column.ToString();
                        string nextPos = (previousRow + 1).ToString() + column.ToString();

                        // An empty upper cell is copied as well, which only moves emptiness down
                        // and changes nothing.
                        if (isEmpty(GetBubble(nextPos)))
                        {
                            ZalviLor.Bubble to = GetBubble(nextPos);
                            ZalviLor.Bubble from = GetBubble(pos);


                            to.Background = from.Background;
                            to.IsFree = from.GetState();
                            to.Color = from.GetColor();

                            from.IsFree = true;
                            from.Background = null;
                            from.Color = "";
                        }
                    }
                }
            }
        }


        public bool isEmpty(ZalviLor.Bubble bb)
        {
            if (bb.GetState())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Linear search over the children, ignoring case. A position with no bubble, such as
        /// column 8, yields a new Bubble that is not in BubbleContainer and is free and uncoloured,
        /// so callers treat off-grid cells as empty.
        /// </summary>
        public ZalviLor.Bubble GetBubble(string pos)
        {
            ZalviLor.Bubble bubble = new ZalviLor.Bubble();

            foreach (ZalviLor.Bubble bb in BubbleContainer.Children)
            {
                if (bb.GetPosition().ToLower() == pos.ToLower())
                {
                    bubble = bb;
                    break;
                }

            }
            return bubble;
        }

        /// <summary>
        /// Builds an ImageBrush for Images/&lt;choice&gt;.png by relative path, the same way
        /// Bubble.getMyImage does.
        /// </summary>
        public ImageBrush getMyImage(string choice)
        {
            ImageBrush blank = new ImageBrush();
            blank.ImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri("../Images/" + choice + ".png", UriKind.Relative));
            return blank;
        }

        public bool thereAreMoves()
        {
            if (GridIsEmpty() || !checkMoves())
            {


                return false;
            }


            return true;
        }



        /// <summary>
        /// Runs the tap search from every cell and reports whether any filled cell was recorded,
        /// meaning some filled bubble has a same-coloured neighbour. It overwrites the shared
        /// PositionsToClean list, so it must run only after PlayButton has finished clearing.
        /// </summary>
        public bool checkMoves()
        {
            tool.PositionsToClean.Clear();
            foreach (ZalviLor.Bubble bb in BubbleContainer.Children)
            {
                CheckSides(bb.GetPosition(), bb.GetColor());
            }

            if (tool.PositionsToClean.Count > 0)
            {
                return true;
            }

            return false;
        }

        public bool GridIsEmpty()
        {
            foreach (ZalviLor.Bubble bb in BubbleContainer.Children)
            {
                if (bb.IsFree == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Closes gaps between columns. Each pass scans columns 0 to 7 and moves a non-empty column
        /// into an empty one directly to its left, so one pass shifts a block of columns by one
        /// place. With columns 0 and 1 empty and column 2 filled, two passes bring it to column 0.
        /// For column 7 the neighbour is column 8, which GetBubble reports as empty, so nothing
        /// moves.
        /// </summary>
        public void MoveGridLeft()
        {
            for (int row = 7; row > 0; row--)
            {
                for (int previousColumn = 0; previousColumn <= 7; previousColumn++)
                {
                    if (ColumnIsEmpty(previousColumn) && !ColumnIsEmpty(previousColumn + 1))
                    {
                        MoveColumn(previousColumn + 1, previousColumn); // loop through each cell in column Row + 1 and move them to there new positions on the new column
                    }
                }
            }
        }

        /// <summary>
        /// Copies each row's content from column From into column To and frees the source; whatever
        /// To held is overwritten.
        /// </summary>
        public void MoveColumn(int From, int To)
        {
            for (int row = 0; row <= 7; row++)
            {
                string fromPos = row.ToString() + From.ToString();
                string toPos = row.ToString() + To.ToString();

                ZalviLor.Bubble fromBubble = GetBubble(fromPos);
                ZalviLor.Bubble toBubble = GetBubble(toPos);

                MoveBubble(fromBubble, toBubble);
            }
        }

        /// <summary>
        /// Stops at the first filled cell found from row 0 down.
        /// </summary>
        public bool ColumnIsEmpty(int ColumnNum)
        {
            bool empty = true;

            for (int row = 0; row <= 7; row++)
            {
                string pos = row.ToString() + ColumnNum.ToString();
                ZalviLor.Bubble bubble = GetBubble(pos);
                if (!isEmpty(bubble))
                {
                    empty = false;
                    break;
                }
            }

            return empty;
        }

        /// <summary>
        /// Only content moves: background, colour and free flag are copied and the source is freed,
        /// while both controls keep their positions.
        /// </summary>
        public void MoveBubble(ZalviLor.Bubble from, ZalviLor.Bubble to)
        {
            to.Background = from.Background;
            to.Color = from.GetColor();
            to.IsFree = from.GetState();

            from.IsFree = true;
            from.Background = null;
            from.Color = "";

        }

        /// <summary>
        /// Gives a flat bonus by group size, not per bubble: 2 gives 10, 3 gives 20, 4 gives 50 and
        /// 5 or more give 200, while 0 or 1 give nothing.
        /// </summary>
        public int GetRaiser(int numberOfHits)
        {
            switch (numberOfHits)
            {
                case 0:
                case 1:
                    return 0;
                case 2:
                    return 10;
                case 3:
                    return 20;
                case 4:
                    return 50;
                default:
                    return 200;
            }
        }



        public void AddToScore(int NumberOfHits)
        {
            tool.Score += GetRaiser(NumberOfHits);
        }

        /// <summary>
        /// Refilling repaints every cell but keeps the current score.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            FillGrid();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            FillGrid();
        }

        private void button3_Click(object sender, RoutedEventArgs e)
        {

        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Clear the Grid by Bursting all the Bubbles" + Environment.NewLine +
                            "To Burst a bubble it has to be near bubble(s) with the" + Environment.NewLine +
                            "same colour. To Burst a large group of bubbles target " + Environment.NewLine +
                            "the bubble in the center. You win when you burst all " + Environment.NewLine +
                            "the bubbles, you lose when you fail to clear the grid" + Environment.NewLine +
                            "with no moves(bubble next with the same colour) left." + Environment.NewLine +
                            "Press ESC to quit, backspace to restart.", "Instructions", MessageBoxButton.OK);
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // On Back, the page navigates to the main page and then refills its own grid.
            if (e.Key == Key.Back)
            {
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
                FillGrid();
                return;
            }
        }


    }
}
