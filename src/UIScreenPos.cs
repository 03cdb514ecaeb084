using UnityEngine;

/// <summary>
/// A panel's resting position and its parked position below the screen, as recorded by
/// GameUtils.SetUIToButtomScreen.
/// </summary>
public class UIScreenPos
{
    public Vector3 oriPos;
    public Vector3 endPos;
}
