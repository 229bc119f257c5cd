using UnityEngine;

public class HTSDKCallBack : MonoBehaviour
{
    public HTSDK.LoginDelegate m_deleOnLoginSuccess;
    public HTSDK.LoginDelegate m_deleOnChangeAccount;
    public HTSDK.NormalDelegate m_deleOnLoginFailed;

    public HTSDK.NormalDelegate m_deleOnGameExitConfirm;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
#if UNITY_ANDROID
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            HTSDK.instance.SDKExitGame();
        }
#endif
    }

    public void OnSDKLoginSuccess(string inComeString)
    {
        if (m_deleOnLoginSuccess != null)
        {
            m_deleOnLoginSuccess(inComeString);
        }
    }

    public void OnSDKChangeAccount(string inComeString)
    {
        if (m_deleOnChangeAccount != null)
        {
            m_deleOnChangeAccount(inComeString);
        }
    }

    public void OnSDKLoginFailed()
    {
        if (m_deleOnLoginFailed != null)
        {
            m_deleOnLoginFailed();
        }
    }

    public void OnGameExitConfirm()
    {
        if (m_deleOnGameExitConfirm != null)
        {
            m_deleOnGameExitConfirm();
        }
    }
}
