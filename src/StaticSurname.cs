using System;

/// <summary>
/// A surname for random nicknames (RandomSurname table).
/// </summary>
public class StaticSurname
{
	public string surname;

	public StaticSurname(DataRow data)
	{
		surname = data.Pull();
	}
}
