// Stand-in for the native Android alert plug-in: ShowAlert logs the dialog and keeps it open until
// the host answers it. NativeAlertListener.Answer (the host's, for the player's choice) closes it
// and raises onCancel for "cancel", else onFinish with the button's label.
using System;
using UnityEngine;

namespace NativeAlert
{
    public static class AndroidNativeAlert
    {
        internal static bool open;

        public static void ShowAlert(string title, string message, string yes, string no)
        {
            open = true;
            Debug.Log("Alert: " + (title + " " + message).Trim() + " [" + yes + "] [" + no + "]");
        }
    }
}

public static class NativeAlertListener
{
    public static event Action<string> onFinish;
    public static event Action onCancel;

    public static void Answer(string button)
    {
        if (!NativeAlert.AndroidNativeAlert.open)
        {
            Debug.Log("Alert: none open");
            return;
        }
        NativeAlert.AndroidNativeAlert.open = false;
        if (button == "cancel") onCancel?.Invoke();
        else onFinish?.Invoke(button);
    }

    internal static void Reset()
    {
        NativeAlert.AndroidNativeAlert.open = false;
        onFinish = null;
        onCancel = null;
    }
}
