// Stand-in for the cross-platform input plug-in (the on-screen stick and buttons): hands each call
// on to Input, where the host holds the stick's axes and presses the buttons. The controls are
// on-screen, so a hidden one gives no axis and no press: the host's input is handed on only while
// the plug-in's stick, the object named MobileJoystick, is active in the scene.
using UnityEngine;

public static class CrossPlatformInput
{
    static bool Shown => GameObject.Find("MobileJoystick") != null;

    public static float GetAxis(string name) => Shown ? Input.GetAxis(name) : 0;
    public static bool GetButtonDown(string name) => Shown && Input.GetButtonDown(name);
}
