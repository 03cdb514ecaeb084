/*
 * Configures a level button from a group, a level, a label, a color and a clickable flag. A click
 * stores the group and level in ColorDokuApplicationModel, plays a sound and enters the game
 * through ColorDokuGameManager. Start records the parent so Destroy can move the button back
 * there, reset its label and deactivate it for reuse.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// 被点击的按钮上要挂载的脚本
///   DoKu关卡按钮控制器
/// </summary>
public class DokuBtnController : MonoBehaviour
{
    /// <summary>分组</summary>
    public Group currentGroup;
    /// <summary>关卡</summary>
    public Level CurrentLevel;

    private Transform originParentTrans;

    // Use this for initialization
    void Start()
    {
        // Captured once at start; Destroy reattaches the button to this parent after it has been
        // placed elsewhere.
        originParentTrans = this.transform.parent;
    }

    void OnEnable()
    {
    }

    public void initBtn(Group currentGroup, Level currentLevel, string levelId, Color btnColor, bool clickable)
    {
          
        this.currentGroup = currentGroup;
        this.CurrentLevel = currentLevel;

        gameObject.GetComponent<Image>().color = btnColor;
        gameObject.transform.GetComponent<Button>().interactable = clickable;

        // Assumes the first child carries the TextMeshPro label; Destroy resets the same child.
        transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = levelId;
        if (levelId =="50")
        {
            UnityEngine.Debug.Log(levelId);
        }
    }

    public void OnClick()
    {
        Debug.Log("xxxx");
        // These static fields are how the chosen group and level reach the game that Enter starts.
        ColorDokuApplicationModel.CurrGroup = currentGroup;
        ColorDokuApplicationModel.Currlevel = CurrentLevel;

        MusicController.PlaySoundByName("doku_menuForward");
        ColorDokuGameManager.Instance.Enter();
    }

    //重置Btn，必须要执行
    public void Destroy()
    {
        transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = 0 + string.Empty;
        //归还到插入节点
        this.transform.parent = originParentTrans;
        this.gameObject.SetActive(false);
    }

    void OnDisable()
    {
    }

}
