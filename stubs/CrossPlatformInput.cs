// Stand-in for the cross-platform input plug-in (the on-screen stick and buttons): hands each call
// on to Input, where the host holds the stick's axes and presses the buttons.
using UnityEngine;

public static class CrossPlatformInput
{
    public static float GetAxis(string name) => Input.GetAxis(name);
    public static bool GetButtonDown(string name) => Input.GetButtonDown(name);
}
