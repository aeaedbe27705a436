/*
 * Bootstrap component that creates the App singleton once and forwards Unity's Update, LateUpdate
 * and OnGUI calls to it. It is kept alive across scene loads. An exception thrown while starting
 * is only logged, but one thrown in any per-frame call is logged and then quits the application.
 */
using System;
using UnityEngine;
using LittleEmpire2;

class Main : MonoBehaviour
{
    private void Awake()
    {
        // Asks Unity for up to 300 frames per second.
        Application.targetFrameRate = 300;
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);

        try
        {
            Logger.Log("Main Start...");
            // Another Main in a later scene finds the App already created and does not build a
            // second one.
            if (App.Instance == null)
            {
                App.Create();
                App.Instance.Start();
            }
        }
        catch (System.Exception e)
        {
            Logger.LogError("App Start Exception: " + e.Message + " " + e.StackTrace);
        }
    }

    void Update()
    {
        try
        {
            if (App.Instance == null)
            {
                return;
            }
            App.Instance.Update();
        }
        catch (System.Exception e)
        {
            Debug.LogError("App Update Exception: " + e.Message + " " + e.StackTrace);
            Application.Quit();
        }
    }

    void LateUpdate()
    {
        try
        {
            if (App.Instance == null)
            {
                return;
            }
            App.Instance.LateUpdate();
        }
        catch (System.Exception e)
        {
            Logger.LogError("App Update Exception: " + e.Message + " " + e.StackTrace);
            Application.Quit();
        }
    }

    void OnGUI()
    {
        try
        {
            if (App.Instance == null)
            {
                return;
            }
            App.Instance.OnGUI();
        }
        catch (System.Exception e)
        {
            Logger.LogError("App OnGUI Exception: " + e.Message + " " + e.StackTrace);
            Application.Quit();
        }
    }
}
