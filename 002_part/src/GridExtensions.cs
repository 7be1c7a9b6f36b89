/*
 * Extension helpers for Windows Forms controls and the SQL Server Management grid, plus enum,
 * list, tree and GUID utilities. EnumerateCells turns selected blocks into row and storage-column
 * pairs, GetStorageView reaches the grid's storage view through a non-public field, and
 * GetCellValue and GetColumnTypeInfo read that view, unwrapping namedsimpleobject types through
 * their public Value property.
 */
using System;
using System.Linq;
using Microsoft.SqlServer.Management.UI.Grid;

public static class GridExtensions
{
	public static bool HasAllFlags(this Enum value, Enum flags)
	{
		Type valueType = value.GetType();
		Type flagsType = flags.GetType();
		if (valueType != flagsType)
		{
			throw new ArgumentException("cannot compare values of different types");
		}
		// Every bit in flags must also be set in value: 0b0111 with flags 0b0101 masks to 0b0101
		// and returns true, and flags 0 always returns true.
		ulong flagBits = Convert.ToUInt64(flags);
		return (Convert.ToUInt64(value) & flagBits) == flagBits;
	}

	public static System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> GetDescendantControls(this System.Windows.Forms.Control control)
	{
		var children = control.Controls.Cast<System.Windows.Forms.Control>();
		// Lazy and recursive: each child's descendants come before the direct children, which are
		// appended last.
		return children.SelectMany(child => child.GetDescendantControls()).Concat(children);
	}

	public static System.Collections.Generic.IEnumerable<T> TakeLastItems<T>(this System.Collections.Generic.IList<T> list, int count)
	{
		// With 5 items and count 2 it skips 3; a count above the length returns the whole list,
		// and zero or negative counts return nothing.
		return list.Skip(Math.Max(0, list.Count - count));
	}

	public static System.Collections.Generic.IEnumerable<k> EnumerateCells(this GridControl grid)
	{
		BlockOfCellsCollection selectedCells = grid.SelectedCells;
		// Walks each block row by row, mapping UI columns to storage columns; overlapping blocks
		// yield a cell more than once.
		for (int blockIndex = 0; blockIndex < selectedCells.Count; blockIndex++)
		{
			BlockOfCells block = selectedCells[blockIndex];
			for (long row = block.Y; row < block.Y + block.Height; row++)
			{
				for (int column = block.X; column < block.X + block.Width; column++)
				{
					yield return new k { a = row, b = grid.GetStorageColumnIndexByUIIndex(column) };
				}
			}
		}
	}

	public static StorageViewBase GetStorageView(this GridControl grid)
	{
		// Looked up on the storage object's runtime type; a value that is not a StorageViewBase
		// becomes null through the as cast.
		var storageView = grid.GridStorage.GetType().GetField("storageView", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(grid.GridStorage) as StorageViewBase;
		return storageView;
	}

	public static object GetCellValue(this StorageViewBase storageView, long row, int column)
	{
		object cellData = storageView.GetCellData(row, column);
		if (cellData == null)
		{
			return null;
		}
		Type cellType = cellData.GetType();
		// The type name prefix is matched case-insensitively; other values are returned unchanged.
		if (!cellType.Name.ToLower().StartsWith("namedsimpleobject"))
		{
			return cellData;
		}
		System.Reflection.PropertyInfo valueProperty = cellType.GetProperty("Value", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
		if (valueProperty == null)
		{
			return null;
		}
		try
		{
			return valueProperty.GetValue(cellData, null);
		}
		catch
		{
			return cellData.ToString();
		}
	}

	public static string GetColumnDataTypeName(this StorageViewBase storageView, int column)
	{
		// Storage column info is indexed one below the passed column, so column 1 reads info 0.
		return storageView.GetColumnInfo(column - 1).GetDataTypeName();
	}

	public static j GetColumnTypeInfo(this StorageViewBase storageView, int column)
	{
		Type fieldType = storageView.GetColumnInfo(column - 1).GetFieldType();
		var valueType = fieldType;
		if (fieldType.Name.ToLower().StartsWith("namedsimpleobject"))
		{
			var valueProperty = fieldType.GetProperty("Value", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
			if (valueProperty == null)
			{
				return new j{c = i.Unknown, d = valueType,};
			}
			valueType = valueProperty.PropertyType;
		}
		if (valueType == typeof(float) || valueType == typeof(decimal) || valueType == typeof(double) || valueType == typeof(int) || valueType == typeof(long) || valueType == typeof(short) || valueType == typeof(byte) || valueType == typeof(uint) || valueType == typeof(ulong) || valueType == typeof(ushort) || valueType == typeof(bool))
		{
			return new j{c = i.Numeric,d = valueType,};
		}

		if (valueType == typeof(string) || valueType == typeof(Guid))
		{
			return new j{c = i.Text,d = valueType,};
		}
		if (valueType == typeof(byte[]))
		{
			return new j { c = i.Binary, d = valueType, };
		}
		// Any type name containing time lands here, such as DateTime or TimeSpan; bool was already
		// counted as Numeric.
		if (valueType.Name.ToLower().Contains("datetime") || valueType.Name.ToLower().Contains("time"))
		{
			return new j { c = i.DateTime, d = valueType, };
		}

		return new j{c = i.Other,d = valueType,};
	}

	public static System.Collections.Generic.IEnumerable<T> FlattenTree<T>(this System.Collections.Generic.IEnumerable<T> items, Func<T, System.Collections.Generic.IEnumerable<T>> getChildren, bool throwOnCycle = false)
	{
		var result = new System.Collections.Generic.List<T>();
		// visited is shared across all roots, so an item reached twice is listed once; output is
		// post-order, children before parent.
		var visited = new System.Collections.Generic.HashSet<T>();

		foreach (var item in items)
		{
			VisitNode(item, visited, result, getChildren, throwOnCycle);
		}

		return result;
	}

	private static void VisitNode<T>(T item, System.Collections.Generic.HashSet<T> visited, System.Collections.Generic.List<T> result,
		Func<T, System.Collections.Generic.IEnumerable<T>> getChildren, bool throwOnCycle)
	{
		if (visited.Contains(item))
		{
			// A visited item not yet in result is still on the current path, so meeting it again
			// is a cycle: A to B to A throws when throwOnCycle is set, otherwise yields B then A.
			if (throwOnCycle == false || result.Contains(item))
			{
				return;
			}
			throw new Exception("cycle found");
		}
		visited.Add(item);
		foreach (var child in getChildren(item))
		{
			VisitNode(child, visited, result, getChildren, throwOnCycle);
		}
		result.Add(item);
	}

	public static void DisableRedraw(this System.Windows.Forms.Control control)
	{
		e.c(control.Handle, 0x000b, 0, 0);
	}

	public static void EnableRedraw(this System.Windows.Forms.Control control)
	{
		e.c(control.Handle, 0x000b, 1, 0);
		control.Refresh();
	}

	public static bool TryParseGuid(this string text, out Guid guid)
	{
		try
		{
			// The constructor throws on null or badly formatted text; any exception maps to
			// Guid.Empty and false.
			guid = new Guid(text);
			return true;
		}
		catch
		{
			guid = Guid.Empty;
			return false;
		}
	}
}
