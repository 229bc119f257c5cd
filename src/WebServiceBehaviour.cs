/*
 * Sends a purchase's order serial and order info as a form POST to a fixed endpoint and reports
 * the outcome through a callback. A single instance is created on demand on its own GameObject and
 * runs the request as a coroutine. Exactly one callback is made: SUCCESS when the body is
 * "success", FAILED for any other body, and NETWORK_ERROR on a request error or after 30 seconds
 * without completion.
 */
using UnityEngine;
using System;
using System.Collections;

public class WebServiceBehaviour : MonoBehaviour
{
    private const string c_szServerPath = "http://203.0.113.10/gameweb/pay/pay_app_store/notify.php";

    private static WebServiceBehaviour m_instance = null;
    public static WebServiceBehaviour instance
    {
        get
        {
            // The first access creates the GameObject and component. An instance added any other
            // way is never stored here.
            if (m_instance == null)
            {
                var CallBack = new GameObject("WebServiceBehaviour");
                m_instance = CallBack.AddComponent<WebServiceBehaviour>();
            }

            return m_instance;
        }
    }

    public void Post(string serial, string reject, Action<PayResultState> _callback)
    {
        var form = new WWWForm();
        form.AddField("OrderSerial", serial);
        // Line breaks are removed from the order info before it is sent.
        form.AddField("OrderInfo", reject.Replace("\n", string.Empty));
        WWW www = new WWW(c_szServerPath, form);
        StartCoroutine(WaitForResult(www, _callback));
    }

    private IEnumerator WaitForResult(WWW www, Action<PayResultState> _callback)
    {
        float tStart = Time.time;
        while (!www.isDone)
        {
            yield return new WaitForEndOfFrame();
            // The timeout uses Time.time, which is scaled game time. For example, a request
            // started at 10.0 gives up on the first frame at or after 40.0.
            if (Time.time - tStart >= 30f)
            {
                _callback(PayResultState.NETWORK_ERROR);
                yield break;
            }
        }

        if (string.IsNullOrEmpty(www.error))
        {
            // This is an exact comparison, so a body with extra whitespace counts as FAILED.
            if (www.text == "success")
            {
                _callback(PayResultState.SUCCESS);
            }
            else
            {
                _callback(PayResultState.FAILED);
            }
        }
        else
        {
            _callback(PayResultState.NETWORK_ERROR);
        }
    }
}
