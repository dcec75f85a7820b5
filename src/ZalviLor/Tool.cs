/*
 * Holds the game state for BurstPage: score, the shared list of positions to clear, the current
 * colour index and remaining run length, the colour name table, and the Generator that supplies
 * new runs.
 */
using System.Collections.Generic;
using Brabbles;

namespace ZalviLor
{
    public class Tool
    {

        private List<string> positionsToClean = new List<string>();

        private List<string> morePositionsToClean = new List<string>();

        private int score;

        public int Score
        {
            get { return score; }
            set { score = value; }
        }

        /// <summary>
        /// Holds the cells left in the current colour run; setBackground counts it down and
        /// SetColor refills it.
        /// </summary>
        private int occurance;

        private int currentColor;
        public List<string> PositionsToClean
        {
            get { return positionsToClean; }
            set { positionsToClean = value; }
        }

        /// <summary>
        /// The names double as image file names; Generator indices 1 to 4 select from this array.
        /// </summary>
        private string[] colors = new string[] { "Black", "Green", "Orange", "Pupple", "Red" };

        private Generator generator = new Generator();



        public Brabbles.Generator Generator
        {
            get { return generator; }
            set { generator = value; }
        }


        public int Occurance
        {
            get { return occurance; }
            set { occurance = value; }
        }



        public int CurrentColor
        {
            get { return currentColor; }
            set { currentColor = value; }

        }

        public string[] Colors
        {
            get { return colors; }
            set { colors = value; }
        }

    }
}
