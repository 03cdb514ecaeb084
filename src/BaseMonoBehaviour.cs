/*
 * When the component is destroyed, reflection walks the instance fields of its concrete subclass.
 * Any list or dictionary in those fields is emptied, and then every non-primitive field is set to
 * null. A collection that other objects share is therefore emptied as well, not just released.
 */
using System.Collections;
using System.Reflection;
using DG;
using DG.Tweening;
using UnityEngine;

public class BaseMonoBehaviour : MonoBehaviour {
    private void OnDestroy() {
        var fieldInfos = GetType().GetFields(BindingFlags.Instance |
                                             BindingFlags.NonPublic | BindingFlags.Public);

        foreach (var fieldInfo in fieldInfos) {
            var fieldInfoType = fieldInfo.FieldType;
            if (typeof(IList).IsAssignableFrom(fieldInfoType)) {
                (fieldInfo.GetValue(this) as IList)?.Clear();
            }

            if (typeof(IDictionary).IsAssignableFrom(fieldInfoType)) {
                (fieldInfo.GetValue(this) as IDictionary)?.Clear();
            }

            if (!fieldInfoType.IsPrimitive) {
                fieldInfo.SetValue(this, null);
            }
        }
    }
}
