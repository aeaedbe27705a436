using System.Collections.Generic;

namespace VALRORIO.Data
{
    /// <summary>
    /// Base of everything a playback stores as ints. GetData writes an element as rows of ints and
    /// SetData reads the same rows back from startIndex, moving startIndex past them. Rows of
    /// rows are flattened with ToInts, each row written as its length followed by its values,
    /// and ToIntsInts reads them back.
    /// </summary>
    public abstract class PlaybackElem
    {
        public abstract void SetData(int[][] data, ref int startIndex, int position);

        public abstract int[][] GetData();

        /// <summary>
        /// For example {{7, 8}, {}, {9}} becomes {2, 7, 8, 0, 1, 9}. A null row is written as an
        /// empty one.
        /// </summary>
        public static int[] ToInts(int[][] data)
        {
            List<int> ret = new List<int>();
            if (data != null)
            {
                foreach (int[] row in data)
                {
                    if (row == null)
                    {
                        ret.Add(0);
                    }
                    else
                    {
                        ret.Add(row.Length);
                        ret.AddRange(row);
                    }
                }
            }
            return ret.ToArray();
        }

        /// <summary>
        /// The reverse of ToInts; a null array gives no rows.
        /// </summary>
        public static int[][] ToIntsInts(int[] data)
        {
            List<int[]> ret = new List<int[]>();
            if (data != null)
            {
                int i = 0;
                while (i < data.Length)
                {
                    int length = data[i++];
                    int[] row = new int[length];
                    System.Array.Copy(data, i, row, 0, length);
                    i += length;
                    ret.Add(row);
                }
            }
            return ret.ToArray();
        }

        /// <summary>
        /// Joins the rows of several elements into one list of rows, in order.
        /// </summary>
        public static int[][] CompactToIntsInts(int[][][] data)
        {
            List<int[]> ret = new List<int[]>();
            if (data != null)
            {
                foreach (int[][] rows in data)
                {
                    if (rows != null)
                    {
                        ret.AddRange(rows);
                    }
                }
            }
            return ret.ToArray();
        }
    }
}
