/*
 * Holds one board row of GridSize squares. Game reads and writes NullBasedArray directly with
 * column − 1, and move enumerates rows through it to reset merge flags.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Game2048
{
    public sealed partial class SquareArray : IEnumerable, IEnumerable<TSquare>
    {
        public TSquare[] NullBasedArray;

        public SquareArray()
        {
            NullBasedArray = new TSquare[Game.GridSize];
        }

        public SquareArray Clone()
        {
            SquareArray copy = new SquareArray();
            // Copies only the references, so the clone holds the same TSquare objects as the
            // original.
            System.Array.Copy(NullBasedArray, copy.NullBasedArray, Game.GridSize);
            return copy;
        }

        [IndexerName("index")]
        internal TSquare this[int index]
        {
            // One-based: index 1 reads NullBasedArray[0], and index GridSize reads the last cell.
            get { return NullBasedArray[index - 1]; }
            set { NullBasedArray[index - 1] = value; }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)NullBasedArray).GetEnumerator();
        }

        public IEnumerator<TSquare> GetEnumerator()
        {
            return ((IEnumerable<TSquare>)NullBasedArray).GetEnumerator();
        }

        public static bool operator ==(SquareArray a, SquareArray b)
        {
            // Equal only when every slot refers to the very same square object; squares with equal
            // contents still compare unequal.
            for (int i = 0; i < Game.GridSize; i++)
            {
                if (!object.ReferenceEquals(a.NullBasedArray[i], b.NullBasedArray[i])) return false;
            }
            return true;
        }

        public static bool operator !=(SquareArray a, SquareArray b)
        {
            for (int i = 0; i < Game.GridSize; i++)
            {
                if (!object.ReferenceEquals(a.NullBasedArray[i], b.NullBasedArray[i])) return true;
            }
            return false;
        }
    }
}
