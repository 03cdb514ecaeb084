using System;
using System.Collections.Generic;

/// <summary>
/// A ColorDoku level group such as "simple 1", read from Resources/Json/ColorDoku/groups. The
/// category is also the PlayerPrefs key of the group's progress and the i18n key of its title.
/// </summary>
[Serializable]
public class Group
{
    public string category;
    public List<Level> levels;
}
