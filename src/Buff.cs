/*
 * Holds one buff's id, type, remaining time, effect object, value and value type; the constructor
 * leaves m_eType at its default, so callers set it themselves.
 */
using UnityEngine;
using System;

public class Buff
{
    public Guid m_Id;
    public BUFFTYEP m_eType;
    public uint m_dwTimeLeft;
    public GameObject m_objEffect;
    
    public int m_dwBuffValue;
    public SkillValueType m_eValueType;

    public Buff(Guid _id ,uint _time, GameObject _obj, int _value, SkillValueType _valueType)
    {
        m_Id = _id;
        m_dwTimeLeft = _time;
        m_objEffect = _obj;

        m_dwBuffValue = _value;
        m_eValueType = _valueType;
    }
}
