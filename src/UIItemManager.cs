using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on every view and ball prefab and binds string keys to the named objects below it.
/// Reading a key gives the object as its callers use it; writing a key sets the widget by the
/// key's prefix or, without a known prefix, by the value and the widget the object carries.
/// </summary>
public class UIItemManager : MonoBehaviour
{
    /// <summary>
    /// One entry: a key and the object it names.
    /// </summary>
    public class MyDictionay
    {
        public string key;
        public object value;

        public MyDictionay(string _key, object _value)
        {
            key = _key;
            value = _value;
        }
    }

    public List<MyDictionay> onSceneItems = new List<MyDictionay>();

    void Awake()
    {
        FillItems();
    }

    /// <summary>
    /// The entries are the objects below this one, keyed by their names, down to and including an
    /// object with its own UIItemManager. A list that already holds entries is kept as it is.
    /// </summary>
    private void FillItems()
    {
        if (onSceneItems.Count == 0)
        {
            AddItems(transform);
        }
    }

    private void AddItems(Transform _trans)
    {
        foreach (Transform _child in _trans)
        {
            onSceneItems.Add(new MyDictionay(_child.name, _child.gameObject));
            if (_child.GetComponent<UIItemManager>() == null)
            {
                AddItems(_child);
            }
        }
    }

    /// <summary>
    /// The stored entry itself, or null; the first entry with the key wins.
    /// </summary>
    public object GetPropertyFromList(string _szKey)
    {
        FillItems();
        for (int i = 0; i < onSceneItems.Count; ++i)
        {
            if (onSceneItems[i].key == _szKey)
            {
                return onSceneItems[i].value;
            }
        }
        return null;
    }

    public object this[string _szKey]
    {
        get
        {
            GameObject _obj = GetItem(_szKey);
            if (_obj == null || _szKey.StartsWith("obj_") || GetPropertyFromList(_szKey) is Transform)
            {
                return GetPropertyFromList(_szKey);
            }
            if (_szKey.StartsWith("label_"))
            {
                return _obj.GetComponent<UILabel>().text;
            }
            if (_szKey.StartsWith("ani_") || _szKey.EndsWith("Animate"))
            {
                return _obj.GetComponent<Animation>();
            }
            if (_szKey.EndsWith("Amount") || _szKey.EndsWith("Value"))
            {
                UISlider _slider = _obj.GetComponent<UISlider>();
                return _slider != null ? _slider.value : _obj.GetComponent<UISprite>().fillAmount;
            }
            if (_szKey.StartsWith("HeadIcon") || _szKey == "ItemsManager")
            {
                return _obj.GetComponent<UIItemManager>();
            }
            if (_szKey.Contains("Trans") || _szKey.EndsWith("Texture"))
            {
                return _obj.transform;
            }
            return _obj;
        }
        set
        {
            GameObject _obj = GetItem(_szKey);
            if (_obj == null)
            {
                return;
            }
            if (_szKey.StartsWith("label_"))
            {
                _obj.GetComponent<UILabel>().text = Convert.ToString(value);
            }
            else if (_szKey.StartsWith("sprite_"))
            {
                _obj.GetComponent<UISprite>().spriteName = (string)value;
            }
            else if (_szKey.StartsWith("sprite2d_"))
            {
                _obj.GetComponent<UI2DSprite>().sprite2D = (Sprite)value;
            }
            else if (_szKey.StartsWith("active_"))
            {
                _obj.SetActive((bool)value);
            }
            else if (_szKey.StartsWith("enable_"))
            {
                _obj.GetComponent<UIButton>().isEnabled = (bool)value;
            }
            else if (_szKey.StartsWith("color_"))
            {
                _obj.GetComponent<UIWidget>().color = (Color)value;
            }
            else if (_szKey.StartsWith("height_"))
            {
                _obj.GetComponent<UIWidget>().height = (int)value;
            }
            else if (_szKey.StartsWith("localPos_"))
            {
                _obj.transform.localPosition = (Vector3)value;
            }
            else if (_szKey.StartsWith("spriteWidth_"))
            {
                // The part of the sprite's width shown, as a scale from 0 to 1.
                Vector3 _v3Scale = _obj.transform.localScale;
                _obj.transform.localScale = new Vector3(Convert.ToSingle(value), _v3Scale.y, _v3Scale.z);
            }
            else if (_szKey.StartsWith("ondrag_"))
            {
                SetDelegate(_obj.GetComponent<UIEventTrigger>().onDragEnd, (EventDelegate)value);
            }
            else
            {
                SetByValue(_szKey, _obj, value);
            }
        }
    }

    private GameObject GetItem(string _szKey)
    {
        object _value = GetPropertyFromList(_szKey);
        GameObject _obj = _value is Transform ? ((Transform)_value).gameObject : _value as GameObject;
        if (_obj == null)
        {
            MyDebugger.Log("UIItemManager '{0}' has no item '{1}'", name, _szKey);
        }
        return _obj;
    }

    /// <summary>
    /// onclick_/onClick_/btn_ keys and keys without a prefix: a delegate goes on the click (or the
    /// press, release or slider change the key names), a bool shows or hides the object, anything
    /// else goes to its label, its sprite picture, its fill or slider, or its sprite name.
    /// </summary>
    private void SetByValue(string _szKey, GameObject _obj, object _value)
    {
        UILabel _label = _obj.GetComponent<UILabel>();
        if (_value is EventDelegate)
        {
            UIButton _btn = _obj.GetComponent<UIButton>();
            UISlider _slider = _obj.GetComponent<UISlider>();
            UIEventTrigger _trigger = _obj.GetComponent<UIEventTrigger>();
            if (_szKey.EndsWith("OnPress"))
            {
                SetDelegate(_trigger.onPress, (EventDelegate)_value);
            }
            else if (_szKey.EndsWith("OnRelease"))
            {
                SetDelegate(_trigger.onRelease, (EventDelegate)_value);
            }
            else if (_slider != null)
            {
                SetDelegate(_slider.onChange, (EventDelegate)_value);
            }
            else
            {
                SetDelegate(_btn != null ? _btn.onClick : _trigger.onClick, (EventDelegate)_value);
            }
        }
        else if (_value is bool)
        {
            _obj.SetActive((bool)_value);
        }
        else if (_label != null)
        {
            _label.text = Convert.ToString(_value);
        }
        else if (_value is Sprite || _value == null)
        {
            UI2DSprite _sprite2D = _obj.GetComponent<UI2DSprite>();
            if (_sprite2D != null)
            {
                _sprite2D.sprite2D = (Sprite)_value;
            }
            else
            {
                _obj.GetComponent<SpriteRenderer>().sprite = (Sprite)_value;
            }
        }
        else if (_value is float)
        {
            UISlider _slider = _obj.GetComponent<UISlider>();
            if (_slider != null)
            {
                _slider.value = (float)_value;
            }
            else
            {
                _obj.GetComponent<UISprite>().fillAmount = (float)_value;
            }
        }
        else
        {
            _obj.GetComponent<UISprite>().spriteName = (string)_value;
        }
    }

    /// <summary>
    /// A second handler bound to a key joins the first (a button's action and its sound); the same
    /// handler bound again, as a view does on each show, replaces its earlier binding.
    /// </summary>
    private static void SetDelegate(List<EventDelegate> _lst, EventDelegate _del)
    {
        _lst.RemoveAll(_one => _del.Equals(_one));
        _lst.Add(_del);
    }
}
