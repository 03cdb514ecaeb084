/*
 * Shows the current grade as "Level N" on this object's TextMeshPro text, refreshed on enable and
 * on every grade-change event while the object is enabled.
 */
using TMPro;
using UnityEngine;

public class GradeChangeController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
    void OnEnable()
    {
        OnCurrentGradeChange(ApplicationModel.CurrentGrade);
        ApplicationModel.OnCurrentGradeChange += OnCurrentGradeChange;
    }

    void OnDisable()
    {
        ApplicationModel.OnCurrentGradeChange -= OnCurrentGradeChange;
    }
    public void OnCurrentGradeChange(int grade)
    {
        // An object without a TextMeshProUGUI is left untouched.
        if (GetComponent<TextMeshProUGUI>())
        {
            GetComponent<TextMeshProUGUI>().text = "Level " + grade;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
