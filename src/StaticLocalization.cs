using System;

/// <summary>
/// One localized text (LocalizationTable table): the key, then its text in each language in the
/// order "zh", "TW".
/// </summary>
public class StaticLocalization
{
	public const int LANGUAGE_NUM = 2;

	public string m_id;
	public string[] m_arrValues = new string[LANGUAGE_NUM];

	public StaticLocalization(DataRow data)
	{
		m_id = data.Pull();
		for (int i = 0; i < LANGUAGE_NUM; i++)
		{
			m_arrValues[i] = data.Pull();
		}
	}
}
