/*
 * Marks this object's layout and each child layout for rebuild once, in the first LateUpdate after
 * Start.
 */
using UnityEngine;
using System.Collections;

public class Rebuilder : MonoBehaviour
{
	bool isNeedUpdate;

	void Start ()
	{
		isNeedUpdate= true;
	}
	
	void LateUpdate ()
	{
		if (isNeedUpdate) {
			isNeedUpdate= false;
			UnityEngine.UI.LayoutRebuilder.MarkLayoutForRebuild(transform as RectTransform);
			// GetComponentsInChildren also returns this object's own transform, as well as its
			// descendants'.
			foreach (Transform child in GetComponentsInChildren<Transform>()) {
				UnityEngine.UI.LayoutRebuilder.MarkLayoutForRebuild(child as RectTransform);
			}
		}
	}

	IEnumerator updateLayout() {
		yield return new WaitForSeconds (.1F);
		UnityEngine.UI.LayoutRebuilder.MarkLayoutForRebuild(transform as RectTransform);
	}
}
