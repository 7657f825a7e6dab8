/*
 * Keeps game timers counting through an app pause. The pause moment is stored when the app goes to
 * the background. On resume, the elapsed seconds are added to the static time of whichever game
 * manager matches the current scene.
 */
using System;
using UnityEngine;

public class CApplicationEvent : MonoBehaviour
{

    public bool isPaused = false;
    public bool isFocused = false;

    private DateTime _startTime;


    // Use this for initialization
    void Start()
    {

    }


    void OnApplicationFocus(bool focus)
    {
    }

    void OnApplicationPause(bool pause)
    {
        isPaused = pause;

        if (isPaused)
        {
            _startTime = DateTime.Now;
        }
        else
        {
            DateTime endOfPauseTime = DateTime.Now;
            // Example: after a 30-second pause TotalSeconds is 30.0, so the matching timer grows
            // by 30.
            TimeSpan diff = endOfPauseTime.Subtract(_startTime);

            if (CSceneData.sceneName == "EasyGame" || CSceneData.sceneName == "NormalGame" || CSceneData.sceneName == "HardGame")
            {
                CGameManager.time += (float)diff.TotalSeconds;
            }
            else if (CSceneData.sceneName == "TutorialGame")
            {
                CGameManagerT.time += (float)diff.TotalSeconds;
            }
        }

    }

    void OnApplicationQuit()
    {

    }
}
