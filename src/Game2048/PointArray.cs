/*
 * Wraps a fixed array of 17 points with a zero-based indexer, copying, enumeration and
 * element-wise comparison. Game.getRandomEmptyField stores the row and column numbers of empty
 * cells in it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Game2048
{
    public sealed partial class PointArray : IEnumerable, IEnumerable<Point>
    {
        public Point[] NullBasedArray;

        public PointArray()
        {
            NullBasedArray = new Point[17];
        }

        public PointArray Clone()
        {
            PointArray copy = new PointArray();
            // Points are values, so the copy shares nothing with the original.
            System.Array.Copy(NullBasedArray, copy.NullBasedArray, 17);
            return copy;
        }

        [IndexerName("val")]
        internal Point this[int index]
        {
            // Unlike SquareArray, the index goes to the array unchanged, so it runs from 0 to 16.
            get { return NullBasedArray[index]; }
            set { NullBasedArray[index] = value; }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)NullBasedArray).GetEnumerator();
        }

        public IEnumerator<Point> GetEnumerator()
        {
            return ((IEnumerable<Point>)NullBasedArray).GetEnumerator();
        }

        public static bool operator ==(PointArray a, PointArray b)
        {
            // Compares all 17 points by value, including unused slots; both operands must be
            // non-null.
            for (int i = 0; i < 17; i++)
            {
                if (a.NullBasedArray[i] != b.NullBasedArray[i]) return false;
            }
            return true;
        }

        public static bool operator !=(PointArray a, PointArray b)
        {
            for (int i = 0; i < 17; i++)
            {
                if (a.NullBasedArray[i] != b.NullBasedArray[i]) return true;
            }
            return false;
        }
    }
}
