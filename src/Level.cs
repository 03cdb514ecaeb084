using System;

/// <summary>
/// A ColorDoku level of a Group; levelId is the stage number the logs send.
/// </summary>
[Serializable]
public class Level
{
    public int levelId;
}
