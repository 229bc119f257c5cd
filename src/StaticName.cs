using System;

/// <summary>
/// A given name for random nicknames (Randomname table).
/// </summary>
public class StaticName
{
	public string name;

	public StaticName(DataRow data)
	{
		name = data.Pull();
	}
}
