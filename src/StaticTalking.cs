using System;

/// <summary>
/// One line of battle dialogue (Talking table): shown at the start of a stage or of a wave (by its
/// id), by the player or the enemy, with an optional picture (0 = the first player's).
/// </summary>
public class StaticTalking
{
	public uint m_id;
	public TalkingShowTime m_eShowTime;
	public uint m_dwShowID;
	public TalkingPerson m_ePerson;
	public string m_szTalking;
	public uint m_dwPicResource;

	public StaticTalking(DataRow data)
	{
		m_id = data.Pull(m_id);
		m_eShowTime = data.Pull(m_eShowTime);
		m_dwShowID = data.Pull(m_dwShowID);
		m_ePerson = data.Pull(m_ePerson);
		m_szTalking = data.Pull();
		m_dwPicResource = data.Pull(m_dwPicResource);
	}
}
