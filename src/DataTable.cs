using System;
using System.Collections.Generic;

/// <summary>
/// A static data table read from text: one row a line, cells separated by tabs, cells in the order
/// the row's class pulls them. There is no header line: every non-empty line is a row. Blank lines
/// (such as the one after a final line break) are skipped, and a "\r" left by Windows line ends is
/// dropped.
/// </summary>
public class DataTable
{
	private List<DataRow> m_lstRows = new List<DataRow>();

	public DataTable(string text)
	{
		string[] arrLines = text.Split('\n');
		for (int i = 0; i < arrLines.Length; i++)
		{
			string szLine = arrLines[i].TrimEnd('\r');
			if (szLine.Length > 0)
			{
				m_lstRows.Add(new DataRow(szLine.Split('\t')));
			}
		}
	}

	public int Count
	{
		get { return m_lstRows.Count; }
	}

	public DataRow this[int index]
	{
		get { return m_lstRows[index]; }
	}
}
