/*
 * Draws a card's five stats (HP, attack, speed, crit, block) as bars with value labels. Each stat
 * has a base bar whose width grows with the stat, and a plus bar. SetValue shows current stats
 * only and zeroes the plus bars. SetIntensifyValue also computes how much one more intensify level
 * would add, widens the plus bars and appends those gains to the labels.
 */
using UnityEngine;
/// <summary>
/// 英雄详细属性界面
/// </summary>
public class CardAttributeUI
{
    /// <summary>
    /// ui item manager
    /// </summary>
    public UIItemManager m_uiManager;

    private UISprite m_spriteHPBase;
    private UISprite m_spriteHPPlus;
    private UISprite m_spriteAttackBase;
    private UISprite m_spriteAttackPlus;
    private UISprite m_spriteSpeedBase;
    private UISprite m_spriteSpeedPlus;
    private UISprite m_spriteCritBase;
    private UISprite m_spriteCritPlus;
    private UISprite m_spriteBlockBase;
    private UISprite m_spriteBlockPlus;

    /// <summary>
    /// The ten bar sprites are looked up once here and reused by both setters.
    /// </summary>
    public CardAttributeUI(UIItemManager _ui)
    {
        m_uiManager = _ui;
        m_spriteHPBase = (m_uiManager["obj_hpBase"] as GameObject).GetComponent<UISprite>();
        m_spriteHPPlus = (m_uiManager["obj_hpplus"] as GameObject).GetComponent<UISprite>();
        m_spriteAttackBase = (m_uiManager["obj_attackBase"] as GameObject).GetComponent<UISprite>();
        m_spriteAttackPlus = (m_uiManager["obj_attackplus"] as GameObject).GetComponent<UISprite>();
        m_spriteSpeedBase = (m_uiManager["obj_speedBase"] as GameObject).GetComponent<UISprite>();
        m_spriteSpeedPlus = (m_uiManager["obj_speedplus"] as GameObject).GetComponent<UISprite>();
        m_spriteCritBase = (m_uiManager["obj_critBase"] as GameObject).GetComponent<UISprite>();
        m_spriteCritPlus = (m_uiManager["obj_critplus"] as GameObject).GetComponent<UISprite>();
        m_spriteBlockBase = (m_uiManager["obj_blockBase"] as GameObject).GetComponent<UISprite>();
        m_spriteBlockPlus = (m_uiManager["obj_blockplus"] as GameObject).GetComponent<UISprite>();
    }
    /// <summary>
    /// Stat value at which a base bar reaches full width; a bar's width is value / this constant ×
    /// 480.
    /// </summary>
    private const int HP_ONE_VALUE = 50000;
    private const int ATTACK_ONE_VALUE = 50000;
    private const int SPEED_ONE_VALUE = 80000;
    private const int CRIT_ONE_VALUE = 10000;
    private const int BLOCK_ONE_VALUE = 8000;
    private const int MAX_WIDTH_VALUE = 480;
    private const int MAX_WIDTH_PLUS_VALUE = 20;
    /// <summary>
    /// Clamps only from above, so a stat beyond its full value still draws a 480 bar.
    /// </summary>
    private int CheckNoramlWidth(int inValue)
    {
        return inValue > MAX_WIDTH_VALUE? MAX_WIDTH_VALUE:inValue;
    }
    private int CheckPlusWidth(int inValue)
    {
        return inValue > MAX_WIDTH_VALUE+ MAX_WIDTH_PLUS_VALUE ? MAX_WIDTH_VALUE+ MAX_WIDTH_PLUS_VALUE : inValue;
    }
    /// <summary>
    /// set value
    /// </summary>
    /// <param name="pCard"></param>
    public void SetValue(PlayerSingleCard pCard)
    {
        //set normal value
        float _hprate = ((float)pCard.m_AllHp) / HP_ONE_VALUE;
        // HP 25000 gives 25000 / 50000 = 0.5, so the bar is 480 × 0.5 = 240 wide; HP 60000 gives
        // 576, clamped to 480.
        m_spriteHPBase.width = CheckNoramlWidth((int)(MAX_WIDTH_VALUE*_hprate));
        float _attackRate = ((float)pCard.m_AllAttack) / ATTACK_ONE_VALUE;
        m_spriteAttackBase.width = CheckNoramlWidth((int)(MAX_WIDTH_VALUE * _attackRate));
        float _speedRate = ((float)pCard.m_AllSpeed) / SPEED_ONE_VALUE;
        m_spriteSpeedBase.width = CheckNoramlWidth((int)(MAX_WIDTH_VALUE * _speedRate));
        float _critRate = (pCard.m_AllCriticalRatio) / (float)CRIT_ONE_VALUE;
        m_spriteCritBase.width = CheckNoramlWidth((int)(MAX_WIDTH_VALUE * _critRate));
        float _blockRate = (pCard.m_AllBlockRatio) / (float)BLOCK_ONE_VALUE;
        m_spriteBlockBase.width = CheckNoramlWidth((int)(MAX_WIDTH_VALUE * _blockRate));

        // Zeroed so no plus bar from an earlier SetIntensifyValue call stays visible.
        m_spriteHPPlus.width = 0;
        m_spriteAttackPlus.width = 0;
        m_spriteSpeedPlus.width = 0;
        m_spriteCritPlus.width = 0;
        m_spriteBlockPlus.width = 0;

        m_uiManager["label_hp"] = string.Format("{0}", pCard.m_AllHp);
        m_uiManager["label_attack"] = string.Format("{0}", pCard.m_AllAttack);
        // Speed, crit and block are stored in hundredths; crit 1500 displays as "15%".
        m_uiManager["label_speed"] = string.Format("{0}", pCard.m_AllSpeed / 100f);
        m_uiManager["label_crit"] = string.Format("{0}%", pCard.m_AllCriticalRatio / 100f);
        m_uiManager["label_block"] = string.Format("{0}%", pCard.m_AllBlockRatio / 100f); 
    }
    /// <summary>
    /// set intensify value show
    /// </summary>
    /// <param name="pCard"></param>
    public void SetIntensifyValue(PlayerSingleCard pCard)
    {
        //get now value
        StaticCardInfo _cardInfo = CoreStaticDataManager.instance.m_dicCards[pCard.m_ID];
        // Base stats at the card's current level, from its static growth data; the gains below are
        // computed from these.
        uint _hpValue = LuaFormulae.instance.CalcCardBaseLvHpValue(_cardInfo.m_dwBaseHP, _cardInfo.m_wHPGrowUp, pCard.m_cardLv);
        uint _attackValue = LuaFormulae.instance.CalcCardBaseLvAttackValue(_cardInfo.m_dwBaseAttack, _cardInfo.m_wAttackGrowUp, pCard.m_cardLv);
        uint _speedValue = LuaFormulae.instance.CalcCardBaseLvSpeedValue(_cardInfo.m_dwBaseSpeed, _cardInfo.m_wSpeedGrowUp, pCard.m_cardLv);
        ushort _critValue = LuaFormulae.instance.CalcCardBaseLvCritChanceValue(_cardInfo.m_wBaseCriticalRatio, _cardInfo.m_wCriticalRatioGrowUp, pCard.m_cardLv);
        ushort _blockValue = LuaFormulae.instance.CalcCardBaseLvBlockChanceValue(_cardInfo.m_wBaseBlockRatio, _cardInfo.m_wBlockRatioGrowUp, pCard.m_cardLv);

        //plus
        uint _hpPlusValue = LuaFormulae.instance.CalcCardBaseHpValue(_hpValue, (byte)(pCard.m_byIntensify + 1)) - LuaFormulae.instance.CalcCardBaseHpValue(_hpValue, pCard.m_byIntensify);
        // Each gain is the stat at intensify level +1 minus the stat at the current level, i.e.
        // what the next intensify step adds.
        uint _attackPlusValue = LuaFormulae.instance.CalcCardBaseAttackValue(_attackValue, (byte)(pCard.m_byIntensify+1)) - LuaFormulae.instance.CalcCardBaseAttackValue(_attackValue, pCard.m_byIntensify);
        uint _speedPlusValue = LuaFormulae.instance.CalcCardBaseSpeedValue(_speedValue, (byte)(pCard.m_byIntensify + 1)) - LuaFormulae.instance.CalcCardBaseSpeedValue(_speedValue, pCard.m_byIntensify);
        ushort _critPlusValue = (ushort)(LuaFormulae.instance.CalcCardBaseCritChanceValue(_critValue, (byte)(pCard.m_byIntensify + 1)) - LuaFormulae.instance.CalcCardBaseCritChanceValue(_critValue, pCard.m_byIntensify));
        ushort _blockPlusValue = (ushort)(LuaFormulae.instance.CalcCardBaseBlockChanceValue(_blockValue, (byte)(pCard.m_byIntensify + 1)) - LuaFormulae.instance.CalcCardBaseBlockChanceValue(_blockValue, pCard.m_byIntensify));

        //set normal value
        float _hprate = ((float)pCard.m_AllHp) / HP_ONE_VALUE;
        m_spriteHPBase.width = CheckNoramlWidth((int)(MAX_WIDTH_VALUE * _hprate));
        float _attackRate = ((float)pCard.m_AllAttack) / ATTACK_ONE_VALUE;
        m_spriteAttackBase.width = CheckNoramlWidth((int)(MAX_WIDTH_VALUE * _attackRate));
        float _speedRate = ((float)pCard.m_AllSpeed) / SPEED_ONE_VALUE;
        m_spriteSpeedBase.width = CheckNoramlWidth((int)(MAX_WIDTH_VALUE * _speedRate));
        float _critRate = (pCard.m_AllCriticalRatio) / (float)CRIT_ONE_VALUE;
        m_spriteCritBase.width = CheckNoramlWidth((int)(MAX_WIDTH_VALUE * _critRate));
        float _blockRate = (pCard.m_AllBlockRatio) / (float)BLOCK_ONE_VALUE;
        m_spriteBlockBase.width = CheckNoramlWidth((int)(MAX_WIDTH_VALUE * _blockRate));

        // Each plus bar is 20 wider than its base bar, so up to 500 once the base hits 480.
        m_spriteHPPlus.width = m_spriteHPBase.width + MAX_WIDTH_PLUS_VALUE;
        m_spriteAttackPlus.width = m_spriteAttackBase.width + MAX_WIDTH_PLUS_VALUE;
        m_spriteSpeedPlus.width = m_spriteSpeedBase.width + MAX_WIDTH_PLUS_VALUE;
        m_spriteCritPlus.width = m_spriteCritBase.width + MAX_WIDTH_PLUS_VALUE;
        m_spriteBlockPlus.width = m_spriteBlockBase.width + MAX_WIDTH_PLUS_VALUE;

        // Labels read as current plus gain, e.g. "25000 +1200"; speed, crit and block gains are
        // also shown in hundredths.
        m_uiManager["label_hp"] = string.Format("{0} +{1}", pCard.m_AllHp, _hpPlusValue);
        m_uiManager["label_attack"] = string.Format("{0} +{1}", pCard.m_AllAttack, _attackPlusValue);
        m_uiManager["label_speed"] = string.Format("{0} +{1}", pCard.m_AllSpeed / 100f, _speedPlusValue / 100f);
        m_uiManager["label_crit"] = string.Format("{0}% +{1}%", pCard.m_AllCriticalRatio / 100f, _critPlusValue / 100f);
        m_uiManager["label_block"] = string.Format("{0}% +{1}%", pCard.m_AllBlockRatio / 100f, _blockPlusValue / 100f); 
    }
}
