using System;

/// <summary>
/// One card level (CardLvExp table, a row per level from 0 so that a row's index is its level):
/// the total exp needed for it by a card of each star, one star at column 0; 0 means that star
/// cannot reach the level.
/// </summary>
public class StaticCardExp
{
	public const int MAX_STAR_NUM = 6;

	public byte cardLevel;
	public uint[] needExp = new uint[MAX_STAR_NUM];

	public StaticCardExp(DataRow data)
	{
		cardLevel = data.Pull(cardLevel);
		for (int i = 0; i < MAX_STAR_NUM; i++)
		{
			needExp[i] = data.Pull(needExp[i]);
		}
	}
}
