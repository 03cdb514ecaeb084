using System.Collections.Generic;

/// <summary>
/// A fixed Pops layout, read from JSON by LoadFirst. data holds one list per row from the top, six
/// values each; a value of 0 or less leaves that slot empty.
/// </summary>
public class SceneModel {
    public List<List<int>> data = new List<List<int>>();
}
