using System;

/// <summary>
/// One wave of a stage (Paragraph table): background, formation, a round limit (0 = none), and the
/// enemy count followed by that many NPC ids, one for each slot of the formation.
/// </summary>
public class StaticParagraph
{
	public uint m_id;
	public ushort m_battleSceneId;
	public uint m_bgTexture;
	public ushort m_formationId;
	public int m_limitedRound;
	public int m_enemyCount;
	public uint[] m_enemies;

	public StaticParagraph(DataRow data)
	{
		m_id = data.Pull(m_id);
		m_battleSceneId = data.Pull(m_battleSceneId);
		m_bgTexture = data.Pull(m_bgTexture);
		m_formationId = data.Pull(m_formationId);
		m_limitedRound = data.Pull(m_limitedRound);
		m_enemyCount = data.Pull(m_enemyCount);
		m_enemies = new uint[m_enemyCount];
		for (int i = 0; i < m_enemyCount; i++)
		{
			m_enemies[i] = data.Pull(m_enemies[i]);
		}
	}
}
