/*
 * Keeps one persistent scene object that passes ad results to a game callback and schedules ad
 * displays. Awake stores the instance and keeps it across scene loads. handleResult calls the
 * callback registered by SetCallback when the result is 1. Delayed full-screen ads and video icons
 * run as coroutines started by name, so the matching cancel methods can stop them. LateUpdate
 * checks each frame for a tap in the icon area.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class AdVedioCallBack : MonoBehaviour
{
    /// <summary>
    /// Set by SetCallback, including from Delay for types 2 and 3; handleResult invokes it with 1.
    /// </summary>
    Action<int> callback;

    private static AdVedioCallBack mInstance;
    public static AdVedioCallBack Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        Debug.Log("+++AdVedioCallBack Awake: ");
        // The last instance to wake replaces any earlier one; Instance is null before any Awake
        // runs.
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void handleResult(string result)
    {
        Debug.Log("+++AdVedioCallBack handleResult: " + result);
        if (!string.IsNullOrEmpty(result))
        {
            // A non-numeric string makes int.Parse throw, and codes other than 1 are ignored.
            int code = int.Parse(result);
            if (code == 1)
            {
                Debug.Log("+++AdVedioCallBack");
                if (callback != null)
                {
                    callback(1);
                }


            }
        }
    }

    public void SetCallback(Action<int> action)
    {
        callback = action;
    }


    IEnumerator IEShowDelay(string adNumber)
    {
        Debug.Log("+++ IEnumerator IEShowDelay()");
        float DelayTime = 0;
        if (adNumber == "11")
        {
            DelayTime = 5;
        }
        else
        {
            DelayTime = 0.2f;
        }

        // Real time is used so the wait still ends while Time.timeScale is 0.
        float endTime = Time.realtimeSinceStartup + DelayTime;

        while (Time.realtimeSinceStartup < endTime)
        {
            yield return 0;
        }

        Adunion4Unity.Instance.ShowFullScreenAd(adNumber);
        Debug.Log("+++ Show Delay Ad after " + DelayTime + " seconds");
    }

    //插屏延时时间
    public void ShowDelayFullScreen(string adNumber)
    {
        Debug.Log("+++ void ShowDelayFullScreen(string adNumber)");
        // Started by name so CancelPauseAd can stop it; repeated calls queue one ad each.
        StartCoroutine("IEShowDelay", adNumber);
    }

    public void CancelPauseAd()
    {
        Debug.Log("+++ void CancelPauseAd()");
        StopCoroutine("IEShowDelay");
    }

    public void LateUpdate()
    {

        if (Adunion4Unity.Instance.CheckInVideoIconArea())
        {
             Adunion4Unity.Instance.ShowVideoAd("14");
        }

    }

    public void ShowVideoIconDelay(int type)
    {
        CancelIcon();
        // Started by name so the CancelIcon call above can stop a pending icon first.
        StartCoroutine("Delay", type);
    }

    public void CancelIcon()
    {
        StopCoroutine("Delay");
    }

    IEnumerator Delay(int type)
    {
        yield return new WaitForSeconds(0.6f);

        if (2 == type)
        {
            SetCallback(CoinsManager.Instance.VideoCallBack);
            Adunion4Unity.Instance.ShowVideoIcon("doublereward_icon", "14", 100, 90, 226, 165,true);
        }
        else if (3 == type)
        {
            SetCallback(CoinsManager.Instance.VideoCallBack);
            Adunion4Unity.Instance.ShowVideoIcon("doublereward_icon", "14", 80, 110, 226, 165,true);
        }
        else if (1 == type)
        {
            // Type 1 keeps whatever callback was set before, and other types show no icon.
            Adunion4Unity.Instance.ShowVideoIcon("doublereward_icon", "14", 0, 0, 0, 0, true);
        }

    }
}
