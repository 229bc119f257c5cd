using UnityEngine;

/// <summary>
/// manager class for battle ui
/// </summary>
public class BattleUIManager
{
	#region 对象自身私有函数
	/// <summary>
	/// 构造函数
	/// </summary>
	public BattleUIManager()
	{
	}
	#endregion

	#region 对象自身声明函数
	/// <summary>
	/// 对象实例
	/// </summary>
	private static BattleUIManager m_instance = null;
	/// <summary>
	/// 获取对象实例
	/// </summary>
	public static BattleUIManager instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new BattleUIManager();
			}
			return m_instance;
		}
	}
	#endregion

	#region 对象方法
    /// <summary>
    /// set exp help value
    /// </summary>
    public void SetHelp(Reinforcement reinforcment, UIItemManager _ui)
    {
        // Only the name is set here; the other labels keep whatever they showed before.
        _ui["label_HelpPlayerName"] = reinforcment.m_szNickName;
    }
    /// <summary>
    /// set friend help value
    /// </summary>
    public void SetHelp(SingleReinforcement reinforcment, UIItemManager _ui)
    {
        _ui["label_HelpPlayerName"] = reinforcment.m_szNickName;
        _ui["label_Attack"] = reinforcment.m_Card.m_AllCombat;
        _ui["label_FriendPoint"] = reinforcment.m_dwFriendPoint;
        // Every attack type other than Through shows the eject image.
        _ui["sprite_AttackType"] = ((reinforcment.m_Card.m_eCardAttackType == CardAttackType.eCardAttackType_Through) ? "img_through" : "img_eject");
        // The assist skill ID must be a key in m_dicSkills, or the lookup throws.
        _ui["sprite2d_HelpSkillType"] = CoreStaticDataManager.instance.GetResourceTextureById(CoreStaticDataManager.instance.m_dicSkills[reinforcment.m_Card.m_dwAssistSkillID].m_dwTextureID);
        // For example, VIP level 3 reads "VIP3".
        _ui["label_VIP"] = "VIP" + reinforcment.m_byVIP;
    }
	#endregion
}
