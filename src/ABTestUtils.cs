/*
 * Keeps one A/B variant per install. On the first Start with no stored key, it draws a variant,
 * sends it to Firebase Analytics as a user property and saves its enum value in PlayerPrefs. On
 * later runs it only reads that saved value back. The variant property shows the choice only after
 * Start has run.
 */
using UnityEngine;

public class ABTestUtils : MonoBehaviourSingleton<ABTestUtils>
{
   //AB experiment

   public enum Variant
    {
        A,
        B,
        C,
    }

    protected const string variantName = "variant_name";
    protected Variant _variant;
    public Variant variant{
        get { return _variant; }
    }
    // Start is called before the first frame update
    void Start()
    {
        if (!PlayerPrefs.HasKey(variantName))
        {
            _variant = Variant.A;
            int variantInt = Random.Range(0, 2);
            switch (variantInt)
            {
                case 0:
                    _variant = Variant.A;
                    
                    break;
                case 1:
                    _variant = Variant.B;
                    break;
                case 2:
                    _variant = Variant.C;
                    break;
            }

            Firebase.Analytics.FirebaseAnalytics.SetUserProperty(variantName,variant.ToString());
            PlayerPrefs.SetInt(variantName, (int)variant);
            PlayerPrefs.Save();
        }
        else
        {
            // The stored value is the enum's int, so A reads back from 0 and B from 1.
            _variant = (Variant)PlayerPrefs.GetInt(variantName);
        }
    }
}
