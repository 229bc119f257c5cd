using UnityEngine;
using Xunit;

/// <summary>
/// The request timer as MessageManager runs it: a request still unanswered shows the spinner at
/// the first time and, at the second, drops the connection and shows the offline warning.
/// </summary>
public class RequestTimerTests
{
    private static bool Shown(string szName)
    {
        GameObject go = GameObject.Find("UI Root/" + szName);
        return go != null && go.activeSelf;
    }

    [Fact]
    public void AnUnansweredRequestShowsTheSpinnerThenTheOfflineWarning()
    {
        EngineLoop.Reset();
        GameObject uiRoot = new GameObject("UI Root");
        uiRoot.AddComponent<UIRoot>();
        Time.timeScale = 10f;     // the timer counts scaled time: 13 s pass in about 1.3 s
        try
        {
            MessageManager.s_instance.StartTimer();

            Assert.True(EngineLoop.RunUntil(() => Shown("FengHuoLunPanel(Clone)"), 5f));
            Assert.False(Shown("WarnPage"));
            Assert.True(MessageManager.s_instance.m_bWaiting);

            Assert.True(EngineLoop.RunUntil(() => Shown("WarnPage"), 5f), string.Join("\n", EngineLoop.Exceptions));
            Assert.False(MessageManager.s_instance.m_bWaiting);
            Assert.Equal(Localization.Get("23102"), GameObject.Find("UI Root/WarnPage/label_Content").GetComponent<UILabel>().text);
        }
        finally
        {
            MessageManager.s_instance.DisposeTimer();
            EngineLoop.Reset();
        }
    }
}
