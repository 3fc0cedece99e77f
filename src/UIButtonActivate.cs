/*
 * On click, sets target active or inactive according to state; with no target assigned nothing
 * happens.
 */
using UnityEngine;

/// <summary>
/// Button Activate should be attached to the buttons.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;
	
	void OnClick ()
	{
		if (target != null)
		{
			NGUITools.SetActive(target, state);
		}
	}
}
