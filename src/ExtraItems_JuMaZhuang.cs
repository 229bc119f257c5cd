/*
 * Barrier item with hit points and a reflection factor. Its round count is fixed at 9999, so it
 * ends through HP rather than rounds, and its sprite steps through three pictures as HP drops.
 */
using UnityEngine;

public class ExtraItems_JuMaZhuang : ExtraItems 
{
	private Shield_JuMaZhuangType m_ePicType;
	private SpriteRenderer m_sRenPic;
	private uint m_dwHP;
	public float m_fReflection;
	private string m_szCachedPicName = "p_jumazhuang01";

	public ExtraItems_JuMaZhuang(Polygon2 _poly,Vector2 _center,GameObject _obj,uint _hp,float _reflection )
    {
		m_eType = ExtraItemType.JuMaZhuang;
		m_polygon = _poly;
		m_v2CenterPos = _center;
		m_objEffect = _obj;

		m_dwRoundLeft = 9999;
		m_dwHP = _hp;
		m_fReflection = _reflection;

		// A starting HP of 5, 10 or 15 picks the size tier. Any other value leaves m_ePicType at
		// its default.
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
        // Picks the picture from the tier and the HP left. For Mid, 8–10 shows 01, 4–7 shows 02
        // and lower shows 03, so HP 7 gives p_jumazhuang02. The sprite reloads only when the name
        // differs from the cached one. At 0 the item leaves the game manager's area list and its
        // effect is destroyed.
        set
        {
			m_dwHP = value;
			
			string szTempPicName = string.Empty;

			switch(m_ePicType)
			{
			case Shield_JuMaZhuangType.Small:
				if(m_dwHP <= 5 && m_dwHP >= 4)
					szTempPicName = "p_jumazhuang01";
				else if(m_dwHP <= 3 && m_dwHP >= 2)
					szTempPicName = "p_jumazhuang02";
				else
					szTempPicName = "p_jumazhuang03";
				break;
			case Shield_JuMaZhuangType.Mid:
				if(m_dwHP <= 10 && m_dwHP >= 8)
					szTempPicName = "p_jumazhuang01";
				else if(m_dwHP <= 7 && m_dwHP >= 4)
					szTempPicName = "p_jumazhuang02";
				else
					szTempPicName = "p_jumazhuang03";
				break;
			case Shield_JuMaZhuangType.Large:
				if(m_dwHP <= 15 && m_dwHP >= 11)
					szTempPicName = "p_jumazhuang01";
				else if(m_dwHP <= 10 && m_dwHP >= 6)
					szTempPicName = "p_jumazhuang02";
				else
					szTempPicName = "p_jumazhuang03";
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
			}
        }

		get
		{
			return m_dwHP;
		}
    }
    #endregion
}
