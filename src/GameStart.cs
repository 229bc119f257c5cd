using System;
using UnityEngine;

/// <summary>
/// The first scene's script: brings the downloaded packages up to date, then builds the static
/// data, the client's data and the timer driver, and shows the login scene.
/// </summary>
public class GameStart : MonoBehaviour
{
    void Start()
    {
        AssetsManager.s_instance.CheckUpdate(OnCheckUpdate);
    }

    private void OnCheckUpdate(object sender, EventArgs e)
    {
        CheckUpdateCallBack _callBack = e as CheckUpdateCallBack;
        if (_callBack != null && _callBack.m_iUpdateNum > 0)
        {
            HotUpdateUIView.instance.ShowUp();
            AssetsManager.s_instance.UpdatePackage(OnUpdatePackage);
        }
        else
        {
            StartGame();
        }
    }

    private void OnUpdatePackage(object sender, EventArgs e)
    {
        DownLoadCallBack _downLoad = e as DownLoadCallBack;
        DownLoadProgressCallBack _progress = e as DownLoadProgressCallBack;
        if (_progress != null)
        {
            HotUpdateUIView.instance.SetProgress(_progress.m_fProgress);
        }
        else if (_downLoad == null || _downLoad.m_iNowNum > _downLoad.m_iTotalNum + 1)
        {
            // The last count comes once the packages are unpacked; a failed download goes on with
            // the tables already there.
            HotUpdateUIView.instance.Hide();
            StartGame();
        }
        else
        {
            HotUpdateUIView.instance.SetProgress(_downLoad.m_iNowNum, _downLoad.m_iTotalNum);
        }
    }

    private void StartGame()
    {
        CoreStaticDataManager.instance.SetLocalization();
        CoreDataManager _data = CoreDataManager.instance;
        MyTimerControl _timer = MyTimerControl.instance;
        UIManager.instance.InstanceLoginScene();
        // The test-account login shows over the start page when the GAMECLIENT_TEST_LOGIN setting is set.
        if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAMECLIENT_TEST_LOGIN")))
        {
            LoginUIViewManager.instance.ShowUp();
        }
    }
}
