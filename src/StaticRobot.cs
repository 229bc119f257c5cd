using System;

/// <summary>
/// A computer player (Robot table): its index doubles as its PvP rank, and it fields three cards
/// given by id, exp and intensify.
/// </summary>
public class StaticRobot
{
	public ushort m_dwRobotIndex;
	public byte m_byRobotLevel;
	public string m_desRobotName;
	public uint m_dwCard1ID;
	public uint m_dwCard1Exp;
	public byte m_dwCard1Plus;
	public uint m_dwCard2ID;
	public uint m_dwCard2Exp;
	public byte m_dwCard2Plus;
	public uint m_dwCard3ID;
	public uint m_dwCard3Exp;
	public byte m_dwCard3Plus;

	public StaticRobot(DataRow data)
	{
		m_dwRobotIndex = data.Pull(m_dwRobotIndex);
		m_byRobotLevel = data.Pull(m_byRobotLevel);
		m_desRobotName = data.Pull();
		m_dwCard1ID = data.Pull(m_dwCard1ID);
		m_dwCard1Exp = data.Pull(m_dwCard1Exp);
		m_dwCard1Plus = data.Pull(m_dwCard1Plus);
		m_dwCard2ID = data.Pull(m_dwCard2ID);
		m_dwCard2Exp = data.Pull(m_dwCard2Exp);
		m_dwCard2Plus = data.Pull(m_dwCard2Plus);
		m_dwCard3ID = data.Pull(m_dwCard3ID);
		m_dwCard3Exp = data.Pull(m_dwCard3Exp);
		m_dwCard3Plus = data.Pull(m_dwCard3Plus);
	}
}
