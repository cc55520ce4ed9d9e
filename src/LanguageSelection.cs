/*
 * Fills the attached NGUI popup list with Localization's known languages and preselects the
 * current one. Choosing an entry sets Localization.language, through a change handler registered
 * in Start.
 */
using UnityEngine;

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : UnityEngine.MonoBehaviour
{
    UIPopupList mList;

    void Start()
    {
        mList = GetComponent<UIPopupList>();

        if (Localization.knownLanguages != null)
        {
            // Existing items are replaced only when a language list exists; otherwise the popup
            // keeps its configured items.
            mList.items.Clear();

            for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
                mList.items.Add(Localization.knownLanguages[i]);

            mList.value = Localization.language;
        }

        // Registered even with no known languages, so any selection still sets the language.
        EventDelegate.Add(mList.onChange, OnChange);
    }

    void OnChange() { Localization.language = UIPopupList.current.value; }
}
