/*
 * Turns a card's static row, exp, intensify level, append values and equipment into the stats the
 * game shows and fights with. Every constructor ends in Init: the wire constructors set the append
 * values and read three equipment records first, and the row-only constructors fill the three
 * slots with empty equipment. Init copies the row fields, finds level and exp from the star's
 * column of the card-level table, then runs the Formula script in a fixed order. That order is
 * level stats, then intensify, then equipment sums, then totals, and combat strength last.
 */
using UnityEngine;

/// <summary>
/// A card as the player (or a friend, rival or robot) holds it. Identity, types, skills and caps
/// come from the card's static row; level and exp from the card-level table; the stats from the
/// Formula script: base by level, then intensify, then the totals with the append values and the
/// three pieces of equipment. The m_card*, m_cardExtra* and m_Equip* parts stay writable because
/// captain skills scale them in battle.
/// </summary>
public class PlayerSingleCard : IGameIcon
{
    /// <summary>
    /// Sizes m_arrEquip and the constructor loops, but Init reads slots 0, 1 and 2 by hand, so a
    /// different count also needs those calls changed.
    /// </summary>
    public const int MAX_EQUIP_NUM = 3;

    public uint m_ID;
    public ushort m_slot;
    public string m_szCardName;
    public uint m_dwNextId;
    public uint m_mainTexture;
    public uint m_headTexture;
    public uint m_battleTexture;

    public StarType m_eStarType;
    public CardType m_eCardType;
    public ArmType m_eArmType;
    public Camp m_eCamp;
    public CardSex m_eSex;
    public CardAttackType m_eCardAttackType;

    /// <summary>
    /// m_cardExp is the total exp; m_cardNowExp and m_cardNextExp take elements 0 and 1 of the
    /// array GetCardRealExp returns.
    /// </summary>
    public byte m_cardLv;
    public byte m_cardMaxLv;
    public uint m_cardExp;
    public uint m_cardNowExp;
    public uint m_cardNextExp;
    public byte m_byIntensify;

    /// <summary>
    /// Totals that combine the base, equipment and extra parts below; m_AllCombat is worked out
    /// from the other seven.
    /// </summary>
    public uint m_AllHp;
    public uint m_AllAttack;
    public uint m_AllSpeed;
    public uint m_AllCombat;
    public ushort m_AllCriticalRatio;
    public ushort m_AllBlockRatio;
    public ushort m_AllCriticalValue;
    public ushort m_AllBlockValue;

    /// <summary>
    /// Stats after level growth and intensify; the crit and block values are copied from the row
    /// unchanged.
    /// </summary>
    public uint m_cardHp;
    public uint m_cardAttack;
    public uint m_cardSpeed;
    public ushort m_cardCriticalRatio;
    public ushort m_cardBlockRatio;
    public ushort m_cardCriticalValue;
    public ushort m_cardBlockValue;

    /// <summary>
    /// Append values from the wire record; for cards built from the row alone they keep their
    /// default 0.
    /// </summary>
    public uint m_cardExtraHp;
    public uint m_cardExtraAttack;
    public uint m_cardExtraSpeed;
    public ushort m_cardExtraCriticalRatio;
    public ushort m_cardExtraBlockRatio;

    /// <summary>
    /// Sums over the three pieces of equipment; the two ratios are held as uint but are cast to
    /// ushort when the totals are formed.
    /// </summary>
    public uint m_EquipHp;
    public uint m_EquipAttack;
    public uint m_EquipSpeed;
    public uint m_EquipCriticalRatio;
    public uint m_EquipBlockRatio;
    public ushort m_EquipCriticalValue;
    public ushort m_EquipBlockValue;

    /// <summary>
    /// Caps copied from the row; Init does not clamp the extra values against them.
    /// </summary>
    public uint m_dwMaxHPAppendAttrValue;
    public uint m_dwMaxAttackAppendAttrValue;
    public uint m_dwMaxSpeedAppendAttrValue;
    public ushort m_wMaxCriticalAppendAttrRatio;
    public ushort m_wMaxBlockAppendAttrRatio;

    public uint m_dwAssistSkillID;
    public uint m_dwCaptainSkillID;
    public uint m_dwPassivitySkillID;
    public uint m_dwUniqueSkillID;

    public uint m_dwSpecialSoulCode;
    public ushort m_wSpecialSoulNum;

    public PlayerSingleEquip[] m_arrEquip = new PlayerSingleEquip[MAX_EQUIP_NUM];

    /// <summary>
    /// A card in the player's bag; m_slot is its bag position.
    /// </summary>
    public PlayerSingleCard(CARDSLOTEX _slot)
        : this(_slot.m_Stream)
    {
        // Runs after the stream constructor, including its Init, has finished; Init never touches
        // m_slot.
        m_slot = _slot.m_ItemPos;
    }

    /// <summary>
    /// A card from the wire: code, exp, append values, intensify and three equipment records. The
    /// code must be in CoreStaticDataManager.m_dicCards.
    /// </summary>
    public PlayerSingleCard(CARDSTREAMEX _stream)
    {
        // These must be set before Init, because Init's totals read them.
        m_cardExtraHp = _stream.OptionPart.m_wHPAppendAttrValue;
        m_cardExtraAttack = _stream.OptionPart.m_wAttackAppendAttrValue;
        m_cardExtraSpeed = _stream.OptionPart.m_wSpeedAppendAttrValue;
        m_cardExtraCriticalRatio = _stream.OptionPart.m_wCriticalAppendAttrRatio;
        m_cardExtraBlockRatio = _stream.OptionPart.m_wBlockAppendAttrRatio;
        for (int i = 0; i < MAX_EQUIP_NUM; i++)
        {
            // Equipment is built before Init so that GetEquipAttr finds it; EquipStream needs at
            // least three entries, and each nonzero code must be in m_dicItems.
            m_arrEquip[i] = new PlayerSingleEquip(_stream.EquipStream[i].EquipPart.dwCode, _stream.EquipStream[i].OptionPart.m_byCurrBaptizeValue);
        }
        // A code missing from m_dicCards throws KeyNotFoundException here, before any stat is set.
        Init(CoreStaticDataManager.instance.m_dicCards[_stream.ItemPart.dwCode], _stream.OptionPart.m_dwCardExp, _stream.OptionPart.m_byIntensify);
    }

    /// <summary>
    /// A fresh card of that row (exp 0) at the given intensify, as the star-up preview shows it.
    /// </summary>
    public PlayerSingleCard(StaticCardInfo _info, byte _byIntensify)
        : this(_info, 0, _byIntensify)
    {
    }

    /// <summary>
    /// A card built from its row alone (card book, robots, mail): no append values, empty
    /// equipment. The plus is the intensify level and must fit in a byte.
    /// </summary>
    public PlayerSingleCard(StaticCardInfo _info, uint _dwExp, uint _dwPlus)
    {
        for (int i = 0; i < MAX_EQUIP_NUM; i++)
        {
            // Code 0 skips the item lookup, so every GetAttrValue call on these slots gives 0 and
            // the equipment sums are formed from zeros.
            m_arrEquip[i] = new PlayerSingleEquip(0, 0);
        }
        // Only the low 8 bits of the plus survive the cast: a plus of 260 becomes intensify 4.
        Init(_info, _dwExp, (byte)_dwPlus);
    }

    private void Init(StaticCardInfo _info, uint _dwExp, byte _byIntensify)
    {
        m_ID = _info.m_id;
        m_szCardName = _info.m_szCardName;
        m_dwNextId = _info.m_dwNextId;
        m_mainTexture = _info.m_dwMainTextureID;
        m_headTexture = _info.m_dwHeadTextureID;
        m_battleTexture = _info.m_dwBattleTextureID;
        m_eStarType = _info.m_eStarType;
        m_eCardType = _info.m_eCardType;
        m_eArmType = _info.m_eArmType;
        m_eCamp = _info.m_eCamp;
        m_eSex = _info.m_eSex;
        m_eCardAttackType = _info.m_eCardAttackType;
        m_dwAssistSkillID = _info.m_dwAssistSkillID;
        m_dwCaptainSkillID = _info.m_dwCaptainSkillID;
        m_dwPassivitySkillID = _info.m_dwPassivitySkillID;
        m_dwUniqueSkillID = _info.m_dwUniqueSkillID;
        m_dwSpecialSoulCode = _info.m_dwSpecialSoulCode;
        m_wSpecialSoulNum = _info.m_wSpecialSoulNum;
        m_dwMaxHPAppendAttrValue = _info.m_dwMaxHPAppendAttrValue;
        m_dwMaxAttackAppendAttrValue = _info.m_dwMaxAttackAppendAttrValue;
        m_dwMaxSpeedAppendAttrValue = _info.m_dwMaxSpeedAppendAttrValue;
        m_wMaxCriticalAppendAttrRatio = _info.m_wMaxCriticalAppendAttrRatio;
        m_wMaxBlockAppendAttrRatio = _info.m_wMaxBlockAppendAttrRatio;

        // The card-level table has one exp column per star, starting with one star at column 0.
        byte byStar = (byte)(m_eStarType - 1);
        m_cardExp = _dwExp;
        m_byIntensify = _byIntensify;
        // Level, max level and exp split all use the same column: a three-star card reads column
        // 2.
        m_cardLv = CoreStaticDataManager.instance.GetCardLvByExp(m_cardExp, byStar);
        m_cardMaxLv = CoreStaticDataManager.instance.GetCardMaxLv(byStar);
        uint[] arrExp = CoreStaticDataManager.instance.GetCardRealExp(m_cardExp, byStar);
        m_cardNowExp = arrExp[0];
        m_cardNextExp = arrExp[1];

        LuaFormulae lua = LuaFormulae.instance;
        // Each line nests two formulas: the inner one grows the row's base value by its growth and
        // the level, and the outer one applies intensify to that result.
        m_cardHp = lua.CalcCardBaseHpValue(lua.CalcCardBaseLvHpValue(_info.m_dwBaseHP, _info.m_wHPGrowUp, m_cardLv), m_byIntensify);
        m_cardAttack = lua.CalcCardBaseAttackValue(lua.CalcCardBaseLvAttackValue(_info.m_dwBaseAttack, _info.m_wAttackGrowUp, m_cardLv), m_byIntensify);
        m_cardSpeed = lua.CalcCardBaseSpeedValue(lua.CalcCardBaseLvSpeedValue(_info.m_dwBaseSpeed, _info.m_wSpeedGrowUp, m_cardLv), m_byIntensify);
        m_cardCriticalRatio = lua.CalcCardBaseCritChanceValue(lua.CalcCardBaseLvCritChanceValue(_info.m_wBaseCriticalRatio, _info.m_wCriticalRatioGrowUp, m_cardLv), m_byIntensify);
        m_cardBlockRatio = lua.CalcCardBaseBlockChanceValue(lua.CalcCardBaseLvBlockChanceValue(_info.m_wBaseBlockRatio, _info.m_wBlockRatioGrowUp, m_cardLv), m_byIntensify);
        // These two do not grow with level or intensify.
        m_cardCriticalValue = _info.m_wCriticalValue;
        m_cardBlockValue = _info.m_wBlockValue;

        // Each line passes the three pieces' values for one stat in slot order; a piece's value is
        // its main value if the stat matches, plus any extra bonus for that stat.
        m_EquipHp = lua.CalcEquipHpValue(GetEquipAttr(0, ATTR_TYPE.eATTR_HP), GetEquipAttr(1, ATTR_TYPE.eATTR_HP), GetEquipAttr(2, ATTR_TYPE.eATTR_HP));
        m_EquipAttack = lua.CalcEquipAttackValue(GetEquipAttr(0, ATTR_TYPE.eATTR_ATTACK), GetEquipAttr(1, ATTR_TYPE.eATTR_ATTACK), GetEquipAttr(2, ATTR_TYPE.eATTR_ATTACK));
        m_EquipSpeed = lua.CalcEquipSpeedValue(GetEquipAttr(0, ATTR_TYPE.eATTR_SPEED), GetEquipAttr(1, ATTR_TYPE.eATTR_SPEED), GetEquipAttr(2, ATTR_TYPE.eATTR_SPEED));
        m_EquipCriticalRatio = lua.CalcEquipCritChanceValue(GetEquipAttr(0, ATTR_TYPE.eATTR_CRITICAL_RATIO), GetEquipAttr(1, ATTR_TYPE.eATTR_CRITICAL_RATIO), GetEquipAttr(2, ATTR_TYPE.eATTR_CRITICAL_RATIO));
        m_EquipBlockRatio = lua.CalcEquipBlockChanceValue(GetEquipAttr(0, ATTR_TYPE.eATTR_BLOCK_RATIO), GetEquipAttr(1, ATTR_TYPE.eATTR_BLOCK_RATIO), GetEquipAttr(2, ATTR_TYPE.eATTR_BLOCK_RATIO));
        // The formula result is cast to ushort, keeping its low 16 bits.
        m_EquipCriticalValue = (ushort)lua.CalcEquipCritDamageValue(GetEquipAttr(0, ATTR_TYPE.eATTR_CRITICAL_VALUE), GetEquipAttr(1, ATTR_TYPE.eATTR_CRITICAL_VALUE), GetEquipAttr(2, ATTR_TYPE.eATTR_CRITICAL_VALUE));
        m_EquipBlockValue = (ushort)lua.CalcEquipBlockScaleValue(GetEquipAttr(0, ATTR_TYPE.eATTR_BLOCK_VALUE), GetEquipAttr(1, ATTR_TYPE.eATTR_BLOCK_VALUE), GetEquipAttr(2, ATTR_TYPE.eATTR_BLOCK_VALUE));

        // Hp, attack, speed and the two ratios add an extra part; crit value and block value have
        // none.
        m_AllHp = lua.CalcCardHpValue(m_cardHp, m_EquipHp, m_cardExtraHp);
        m_AllAttack = lua.CalcCardAttackValue(m_cardAttack, m_EquipAttack, m_cardExtraAttack);
        m_AllSpeed = lua.CalcCardSpeedValue(m_cardSpeed, m_EquipSpeed, m_cardExtraSpeed);
        m_AllCriticalRatio = lua.CalcCardCritChanceValue(m_cardCriticalRatio, (ushort)m_EquipCriticalRatio, m_cardExtraCriticalRatio);
        m_AllBlockRatio = lua.CalcCardBlockChanceValue(m_cardBlockRatio, (ushort)m_EquipBlockRatio, m_cardExtraBlockRatio);
        m_AllCriticalValue = lua.CalcCardCritDamageValue(m_cardCriticalValue, m_EquipCriticalValue);
        m_AllBlockValue = lua.CalcCardBlockScaleValue(m_cardBlockValue, m_EquipBlockValue);
        // Comes last because it reads all seven finished totals.
        m_AllCombat = lua.CalcsStrengthValue(m_AllHp, m_AllAttack, m_AllSpeed, m_AllCriticalRatio, m_AllCriticalValue, m_AllBlockRatio, m_AllBlockValue);
    }

    private uint GetEquipAttr(int _iIndex, ATTR_TYPE _eType)
    {
        // The index must be 0 to 2, or the array access throws IndexOutOfRangeException.
        return m_arrEquip[_iIndex].GetAttrValue(_eType);
    }

    /// <summary>
    /// Head picture, no count.
    /// </summary>
    public void SetIcon(UIItemManager _ui)
    {
        // The same keys are used by the equipment and item icons; only the item icon shows
        // obj_Number and sets label_Number.
        _ui["sprite2d_Icon"] = CoreStaticDataManager.instance.GetResourceTextureById(m_headTexture);
        ((GameObject)_ui["obj_Number"]).SetActive(false);
    }
}
