using UnityEngine;
using UnityEngine.UI;

//可点击的按钮就用这个组件，方便文件复用
public class ButtonTouch : MonoBehaviour
{
}
