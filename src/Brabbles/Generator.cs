using System;

namespace Brabbles
{
    public class Generator
    {
        private int color;
        private int occurance;

        public Generator()
        {
            // Random(5) yields a colour index from 1 to 4, so index 0 of the colour table is never
            // picked by this generator.
            color = random(5);

            // Random(3) yields a run length of 1 or 2.
            occurance = random(3);
        }

        public int[] Read()
        {
            int[] returnValues = new int[2];

            returnValues[0] = color;
            returnValues[1] = occurance;

            return returnValues;
        }

        // One Random serves every call, so colour and run length are drawn apart and generators
        // made in the same millisecond still differ.
        private static Random r = new Random();

        private int random(int limit)
        {
            // Next treats the upper bound as exclusive, so the result lies in 1 to limit-1.
            return r.Next(1, limit);
        }
    }
}
