using System;
using System.Globalization;

/// <summary>
/// One row of a DataTable, read cell by cell from the left. Pull() gives the next cell as text;
/// Pull(x) gives it as the type of x: an enum by member name or number, a bool as 0/1 (or
/// True/False), any other value type by Convert. Pulling past the last cell throws
/// IndexOutOfRangeException, so a row with too few cells stops the table from loading.
/// </summary>
public class DataRow
{
	private string[] m_arrCells;
	private int m_iIndex = 0;

	public DataRow(string[] cells)
	{
		m_arrCells = cells;
	}

	public string Pull()
	{
		return m_arrCells[m_iIndex++];
	}

	public T Pull<T>(T x)
	{
		string szCell = Pull();
		if (typeof(T).IsEnum)
		{
			return (T)Enum.Parse(typeof(T), szCell);
		}
		if (typeof(T) == typeof(bool) && (szCell == "0" || szCell == "1"))
		{
			return (T)(object)(szCell == "1");
		}
		return (T)Convert.ChangeType(szCell, typeof(T), CultureInfo.InvariantCulture);
	}
}
