/*
 * Fills the attached NGUI popup list with the known languages and selects the current one.
 * Whenever the selection changes, it writes the list's new value back to Localization.language.
 */
using UnityEngine;

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();

		if (Localization.knownLanguages != null)
		{
			mList.items.Clear();
            
            for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
            {
                mList.items.Add(Localization.knownLanguages[i]);
            }
			mList.value = Localization.language;
		}
		EventDelegate.Add(mList.onChange, OnChange);
	}

	void OnChange () { Localization.language = UIPopupList.current.value; }
}
