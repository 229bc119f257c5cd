/*
 * Shield item that absorbs hits. Its round count is fixed at 9999, and its sprite changes through
 * three pictures as its HP falls.
 */
using UnityEngine;

public class ExtraItems_Shield : ExtraItems 
{
	private Shield_JuMaZhuangType m_ePicType;
	private SpriteRenderer m_sRenPic;
	private uint m_dwHP;
	private string m_szCachedPicName = "p_dunpai01";

	public ExtraItems_Shield(Polygon2 _poly,Vector2 _center,GameObject _obj,uint _hp)
    {
		m_eType = ExtraItemType.Shield;
		m_polygon = _poly;
		m_v2CenterPos = _center;
		m_objEffect = _obj;

		m_dwRoundLeft = 9999;
		m_dwHP = _hp;

		// A starting HP of 5, 10 or 15 picks the tier. Any other value keeps m_ePicType at its
		// default.
		if(m_dwHP == 5)
			m_ePicType = Shield_JuMaZhuangType.Small;
		else if(m_dwHP == 10)
			m_ePicType = Shield_JuMaZhuangType.Mid;
		else if(m_dwHP == 15)
			m_ePicType = Shield_JuMaZhuangType.Large;

		m_sRenPic = m_objEffect.GetComponentInChildren<SpriteRenderer>();
	}

    #region 属性
    public uint HP
    {
        // Chooses the picture from the tier and the remaining HP. For Large, 11–15 gives 01, 6–10
        // gives 02 and less gives 03, so HP 12 stays on p_dunpai01. The sprite loads only when the
        // name changes. At 0 the item leaves the area list, its effect is destroyed and a break
        // effect appears at the centre.
        set
        {
			m_dwHP = value;

			string szTempPicName = string.Empty;

			switch(m_ePicType)
			{
				case Shield_JuMaZhuangType.Small:
					if(m_dwHP <= 5 && m_dwHP >= 4)
						szTempPicName = "p_dunpai01";
					else if(m_dwHP <= 3 && m_dwHP >= 2)
						szTempPicName = "p_dunpai02";
					else
						szTempPicName = "p_dunpai03";
					break;
				case Shield_JuMaZhuangType.Mid:
					if(m_dwHP <= 10 && m_dwHP >= 8)
						szTempPicName = "p_dunpai01";
					else if(m_dwHP <= 7 && m_dwHP >= 4)
						szTempPicName = "p_dunpai02";
					else
						szTempPicName = "p_dunpai03";
					break;
				case Shield_JuMaZhuangType.Large:
					if(m_dwHP <= 15 && m_dwHP >= 11)
						szTempPicName = "p_dunpai01";
					else if(m_dwHP <= 10 && m_dwHP >= 6)
						szTempPicName = "p_dunpai02";
					else
						szTempPicName = "p_dunpai03";
					break;
			}

			if(m_szCachedPicName != szTempPicName)
			{
				m_sRenPic.sprite = Resources.Load<Sprite>("Balls/SkillPics/" + szTempPicName);
				m_szCachedPicName = szTempPicName;
			}

			if(value == 0) 
			{
				if(GameManagerBase.s_instance.m_lstAreaSkills.Contains(this))
				{
					GameManagerBase.s_instance.m_lstAreaSkills.Remove(this);
				}

				GameManagerBase.s_instance.m_uiManager.StartCoroutine( DisposeEffect() );

				Object.Instantiate( Resources.Load<GameObject>("Effect/Skills/eff_act_042"), m_v2CenterPos , Quaternion.identity );
			}
        }

		get
		{
			return m_dwHP;
		}
    }
    #endregion
}
