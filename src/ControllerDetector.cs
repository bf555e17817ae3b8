using UnityEngine;

public static class ControllerDetector
{
    /// <summary>
    /// True when a connected game controller is an Xbox one, whatever the case of its name.
    /// </summary>
    public static bool IsXboxControllerConected
    {
        get
        {
            foreach (string joystickName in Input.GetJoystickNames())
            {
                if (joystickName.ToLowerInvariant().Contains("xbox"))
                    return true;
            }
            return false;
        }
    }
}
