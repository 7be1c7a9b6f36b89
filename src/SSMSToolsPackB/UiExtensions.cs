/*
 * Static extension helpers that walk WinForms control and tree node hierarchies, WPF visual trees
 * and general dependency graphs, read selected cells and column types from a results grid, shift
 * 1-based T-SQL parser positions to 0-based ones, and switch window redrawing off and on. The grid
 * helpers work together: GetGridCells yields row and storage column pairs, GetStorageView reaches
 * the grid's current view through reflection, and GetCellValue and GetColumnTypeInfo read from
 * that view. Only the redraw pair depends on call order: after SuspendRedraw, ResumeRedraw is
 * needed before the control paints again.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using Microsoft.SqlServer.Management.UI.Grid;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Microsoft.VisualStudio.Shell.Interop;

public static partial class UiExtensions
{
    #region Controls

    public static IEnumerable<Control> GetAllControls(this Control control)
    {
        // The result is lazy and includes every descendant but not the control itself; the
        // descendants of each child come before the direct children, which are appended last.
        var allControls = control.Controls.Cast<Control>();

        return allControls
            .SelectMany(ctrl => GetAllControls(ctrl))
            .Concat(allControls);
    }

    #endregion

    public static IEnumerable<TreeNode> GetDescendantNodes(this TreeNode parent)
    {
        // Direct children come first, then each child's descendants in order; the parent itself is
        // never included.
        return parent.Nodes.Cast<TreeNode>().Concat(parent.Nodes.Cast<TreeNode>().SelectMany(x => x.GetDescendantNodes()));
    }

    public static IEnumerable<TreeNode> GetLeafNodes(this TreeNode parent)
    {
        // Keeps only nodes with no children from the same children-then-descendants sequence, so a
        // parent with no children yields nothing.
        return parent.Nodes.Cast<TreeNode>().Concat(parent.Nodes.Cast<TreeNode>().SelectMany(x => x.GetLeafNodes())).Where(node => node.Nodes.Count == 0);
    }

    /// <summary>
    ///     takes from the last 'count' elements
    ///     same as .Skip(items.Count - count).Take(count)
    ///     but is more tolerant to values greater than the total
    /// </summary>
    public static IEnumerable<T> TakeLastItems<T>(this IList<T> items, int count)
    {
        // With 5 items, count 2 skips 3 and yields the last 2; count 8 gives Max(0, -3) = 0 and
        // yields all 5.
        return items.Skip(Math.Max(0, items.Count - count));
    }

    /// <summary>
    ///     Returns a row by row basis the selected cells in the grid
    /// </summary>
    public static IEnumerable<CounterPair> GetGridCells(this GridControl grid)
    {
        for (var i = 0; i < grid.SelectedCells.Count; i++)
        {
            var range = grid.SelectedCells[i];

            var rowTop = range.Y;
            // Bounds are inclusive, so Y = 3 and Height = 2 visits rows 3 and 4.
            var rowBottom = range.Y + range.Height - 1;

            var colLeft = range.X;
            var colRight = range.X + range.Width - 1;

            for (var rowIndex = rowTop; rowIndex <= rowBottom; rowIndex++)
            for (var colIndex = colLeft; colIndex <= colRight; colIndex++)
            {
                // UI column 0 and any negative index are skipped, so they never yield a pair.
                if (colIndex <= 0)
                    continue;

                var currentColumn = grid.GetStorageColumnIndexByUIIndex(colIndex);

                // Total carries the row index and Count carries the storage column, not the UI
                // column.
                yield return new CounterPair
                {
                        Total = rowIndex,
                        Count = currentColumn
                };
            }
        }
    }

    public static StorageViewBase GetStorageView(this GridControl grid)
    {
        // Reads the instance field named m_currentView from the runtime type of GridStorage,
        // public or not; the as cast gives null if the value is not a StorageViewBase.
        var storageViewField = grid.GridStorage
           .GetType()
           .GetField("m_currentView", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        return storageViewField.GetValue(grid.GridStorage) as StorageViewBase;
    }

    public static object GetCellValue(this StorageViewBase view, long rowIndex, int colIndex)
    {
        var data = view.GetCellData(rowIndex, colIndex);

        // Wrapper types are recognised by a case-insensitive name prefix; a null cell is returned
        // as null.
        if (data != null && data.GetType().Name.ToLower().StartsWith("sqlnullvalue"))
        {
            dynamic nullValue = data;

            try
            {
                // The member is read dynamically, and if it cannot be bound the catch falls back
                // to the wrapper's text.
                return nullValue.value;
            }
            catch
            {
                return nullValue.ToString();
            }
        }

        return data;
    }

    /// <summary>
    ///     Returns the datatype name of the given column
    /// </summary>
    public static string GetColumnDataTypeName(this StorageViewBase view, int colIndex)
    {
        // The column info index is one less than colIndex, so passing 1 reads column info 0.
        return view.GetColumnInfo(colIndex - 1).GetDataTypeName();
    }

    /// <summary>
    ///     Converts it into a common understood datatype by the application
    /// </summary>
    public static TypeBinding GetColumnTypeInfo(this StorageViewBase view, int colIndex)
    {
        var type = view.GetColumnInfo(colIndex - 1).GetFieldType();
        // A wrapper type is unwrapped to the type of its value property; without that property the
        // column is reported as Unknown.
        if (type.Name.ToLower().StartsWith("sqlnullvalue"))
        {
            var valueProperty = type.GetProperty("value", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

            if (valueProperty == null)
                return new TypeBinding
                {
                        Target = ColumnKind.Unknown,
                        TargetType = type
                };

            type = valueProperty.PropertyType;
        }

        // bool is grouped with the numeric types as Number.
        if (type == typeof(float) ||
            type == typeof(double) ||
            type == typeof(decimal) ||
            type == typeof(short) ||
            type == typeof(int) ||
            type == typeof(long) ||
            type == typeof(ushort) ||
            type == typeof(uint) ||
            type == typeof(ulong) ||
            type == typeof(byte) ||
            type == typeof(bool))
            return new TypeBinding
            {
                    Target = ColumnKind.Number,
                    TargetType = type
            };

        if (type == typeof(string) ||
            type == typeof(Guid))
            return new TypeBinding
            {
                    Target = ColumnKind.Text,
                    TargetType = type
            };

        if (type == typeof(byte[])) return new TypeBinding { Target = ColumnKind.Bytes, TargetType = type };

        // Any type name containing "date" matches, which also covers names containing "datetime".
        if (type.Name.ToLower().Contains("datetime") || type.Name.ToLower().Contains("date"))
            return new TypeBinding
            {
                    Target = ColumnKind.Date,
                    TargetType = type
            };

        // Every type not matched above, not only TimeSpan, ends up in the TimeSpan kind.
        return new TypeBinding
        {
                Target = ColumnKind.TimeSpan,
                TargetType = type
        };
    }

    /// <summary>
    /// Produces a post-order list: each item's children are added before the item, and an item
    /// reached twice is added once. Trace A -&gt; B -&gt; A: visit A, visit B, meet A again; with
    /// greater false the result is [B, A], with greater true it throws because A is still being
    /// expanded.
    /// </summary>
    public static IEnumerable<T> ExpandRecursive<T>(this IEnumerable<T> items, Func<T, IEnumerable<T>> expression,
            bool greater = false)
    {
        var everything = new List<T>();

        var everythingSet = new HashSet<T>();

        foreach (var obj in items)
            innerGetAll(obj, everythingSet, everything, expression, greater);

        return everything;
    }

    private static void innerGetAll<T>(T ctrl, HashSet<T> visited, List<T> everything, Func<T, IEnumerable<T>> expression,
            bool orderGreater)
    {
        // eliminate duplicate nodes
        if (visited.Contains(ctrl))
        {
            // An item in visited but not yet in everything is still on the recursion stack.
            if (orderGreater && !everything.Contains(ctrl))
                throw new Exception("GetAll method failed due to unordered greater dependency. Use \"greadter:true\"");
            return;
        }
        visited.Add(ctrl);

        // for every child control       
        foreach (var child in expression(ctrl))
            // do the same for the child
            innerGetAll(child, visited, everything, expression, orderGreater);

        // Added only after all children, which gives the children-before-parent order.
        everything.Add(ctrl);
    }

    public static string GetFramePropertyText(this IVsWindowFrame frame)
    {
        object caption;
        // The status returned by GetProperty is ignored; a null caption becomes an empty string.
        frame.GetProperty((int)__VSFPROPID.VSFPROPID_Caption, out caption);
        return (caption ?? "").ToString();
    }

    #region rsproject

    /// <summary>
    ///     basis 0
    /// </summary>
    public static int GetZeroBasedStartLine(this TSqlFragment fragment)
    {
        // The parser counts from 1, so StartLine 1 becomes 0.
        return fragment.StartLine - 1;
    }

    /// <summary>
    ///     basis 0
    /// </summary>
    public static int GetZeroBasedStartColumn(this TSqlFragment fragment)
    {
        return fragment.StartColumn - 1;
    }

    /// <summary>
    ///     basis 0
    /// </summary>
    public static int GetZeroBasedLine(this TSqlParserToken fragment)
    {
        return fragment.Line - 1;
    }

    /// <summary>
    ///     basis 0
    /// </summary>
    public static int GetZeroBasedColumn(this TSqlParserToken fragment)
    {
        return fragment.Column - 1;
    }

    #endregion

    #region redraw

    public static void SuspendRedraw(this Control parent)
    {
        // WM_SETREDRAW with 0 stops the window from repainting until it is re-enabled.
        NativeHelper.SendMessage(parent.Handle, NativeHelper.WM_SETREDRAW, 0, 0);
    }

    public static void ResumeRedraw(this Control parent)
    {
        NativeHelper.SendMessage(parent.Handle, NativeHelper.WM_SETREDRAW, 1, 0);
        // Refresh repaints everything that changed while redrawing was off.
        parent.Refresh();
    }

    #endregion

    #region ui

    public static IEnumerable<T> GetVisualDescendants<T>(this DependencyObject depObj) where T : DependencyObject
    {
        // A null root yields nothing; the search is depth-first, yielding a matching child before
        // its own descendants, and it also searches inside children that do not match.
        if (depObj == null) yield break;

        var childrenCount = VisualTreeHelper.GetChildrenCount(depObj);
        for (var i = 0; i < childrenCount; i++)
        {
            var child = VisualTreeHelper.GetChild(depObj, i);

            if (child is T) yield return (T)child;

            foreach (var childOfChild in GetVisualDescendants<T>(child))
                yield return childOfChild;
        }
    }

    #endregion
}
