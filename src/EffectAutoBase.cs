using UnityEngine;

/// <summary>
/// Sits on every effect prefab. An effect with a positive time ends itself that many seconds after
/// it is shown: this base destroys it, EffectAutoHide only hides it for reuse. With time 0 or less
/// it stays until the skill code turns it off. m_bActive follows whether the object is shown, which
/// is what SkillEffectPoolManager checks before reusing an instance.
/// </summary>
public class EffectAutoBase : MonoBehaviour
{
    /// <summary>
    /// Skill code raises this while its effects are on screen and lowers it when they are done;
    /// battle flow waits for it to come back to 0.
    /// </summary>
    public static int OnSceneCount = 0;

    public GameObject m_obj;
    public Transform m_trans;
    public bool m_bActive;
    /// <summary>
    /// Seconds the effect lives once shown.
    /// </summary>
    public float time = 3f;

    private float m_fTimeLeft;

    void Awake()
    {
        m_obj = gameObject;
        m_trans = transform;
    }

    void OnEnable()
    {
        m_bActive = true;
        m_fTimeLeft = time;
    }

    void OnDisable()
    {
        m_bActive = false;
    }

    void Update()
    {
        if (time <= 0 || !m_bActive)
        {
            return;
        }
        m_fTimeLeft -= Time.deltaTime;
        if (m_fTimeLeft <= 0)
        {
            OnTimeOver();
        }
    }

    protected virtual void OnTimeOver()
    {
        m_bActive = false;
        Destroy(m_obj);
    }
}
