using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 控制一页的脚本
/// </summary>
public class DokuPageController : MonoBehaviour {

     /// <summary>分组</summary>
    public Group currentGroup;
   
    /// <summary>当前页前面已排列所有关卡</summary>
    public int currentPageLevelStartIndex;

}
