/*
 * Downloads notice text from a URL taken from the GAMECLIENT_NOTICE_URL environment variable, or
 * from a built-in default when that is unset. GetGonggaoContent shows the busy spinner and creates
 * a temporary GameObject with a CoroutineRunner to run DoGetGonggao. The coroutine passes the text
 * to the callback on success or shows a localized warning on error, then destroys the temporary
 * object and hides the spinner.
 */
using UnityEngine;
using System.Collections;

public class GetGonggao
{
    /// <summary>
    /// The URL is read once, when the singleton is constructed, so a later change to the variable
    /// has no effect on it.
    /// </summary>
    readonly string m_szGonggaoURL = System.Environment.GetEnvironmentVariable("GAMECLIENT_NOTICE_URL") ?? "http://notice.example/Official/notice.txt";

    public GetGonggao() { }

    public delegate void GetGonggaoDelegate(string _gonggao);

    static GetGonggao m_instance = null;
    public static GetGonggao instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GetGonggao();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// The spinner shown here is hidden only at the end of DoGetGonggao, after the download has
    /// finished.
    /// </summary>
    public void GetGonggaoContent(GetGonggaoDelegate callBack)
    {
        MessageManager.s_instance.ShowFenghuolun();
        // GetGonggao is not a MonoBehaviour and cannot run coroutines, so a throwaway scene object
        // hosts the coroutine.
        GameObject go = new GameObject("GetGonggao");
        var comp = go.AddComponent<CoroutineRunner>();
        comp.StartCoroutine(DoGetGonggao(go, callBack));
    }

    IEnumerator DoGetGonggao(GameObject go, GetGonggaoDelegate onHandle)
    {
        using (WWW www = new WWW (m_szGonggaoURL)) 
        {
            // The coroutine pauses here until the WWW request finishes, whether it succeeds or
            // fails.
            yield return www; 
            if(string.IsNullOrEmpty(www.error))
            {
                onHandle(www.text);
            }
            else
            {
                WarnManager.instance.ShowUp(Localization.Get("110018"), Localization.Get("btn_ok"), null);
            }
            // This cleanup runs on both branches, so the temporary object and the spinner never
            // outlive the request.
            UnityEngine.GameObject.Destroy(go);
            MessageManager.s_instance.HideFenghuolun();
        }
    }
}
