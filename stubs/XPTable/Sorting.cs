// Stands in for the XPTable table library's sorting comparers.
using System;

namespace XPTable.Sorting
{
    public static class CellComparer
    {
        /// <summary>Orders cell data: nulls first, numbers in text by value, like types by their own order, else by text.</summary>
        public static int Compare(object a, object b)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            double x, y;
            if (a is string && b is string && double.TryParse((string)a, out x) && double.TryParse((string)b, out y)) return x.CompareTo(y);
            if (a is string || a.GetType() != b.GetType() || !(a is IComparable))
                return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
            return ((IComparable)a).CompareTo(b);
        }
    }
}
