/*
 * Ends the TalkingData session when the app quits, only after a logon.
 */
using UnityEngine;

public class TalkingDataScript : MonoBehaviour 
{
    void OnApplicationFocus () 
    {

	}

	//退出游戏时调用
	void OnApplicationQuit()
	{
		if( MyDataAnalytics.instance.m_cAccount != null )
		{
			TalkingDataGA.OnEnd();
		}
    }
}
