using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Interstitial ad conflict objects.
/// Set this conflict script on your Parent, you can collect all gameObject do not need throw into AdsLoader
/// To prefent show fail when ads is ready
/// </summary>
public class InterstitialAdConflictObjects : MonoBehaviour
{
	// remove conflict for fail to show interstitial ad
	public List<Transform> conflictObjects = new List<Transform> ();

	/// <summary>
	/// Static list shared across scenes; destroyed entries are removed only when
	/// HideAllConflictObjects runs.
	/// </summary>
	static List<Transform> allConflictObjects = new List<Transform> ();

	void OnEnable ()
	{
		// Each enable adds the list again, so toggling an object adds duplicate entries; the
		// duplicates do no harm when hiding.
		AddConflictObjectToStaticList (this);
	}

	public void Reset ()
	{
		// Unity calls Reset when the component is added or reset in the editor, so the object's
		// own transform becomes a default entry.
		conflictObjects.Add (transform);
	}

	// Use this for initialization
	void Start ()
	{
		
	}

	void AddConflictObjectToStaticList (InterstitialAdConflictObjects conflict)
	{
		allConflictObjects.AddRange (conflict.conflictObjects);
	}

	public static void HideAllConflictObjects ()
	{
		ClearNullElement (ref allConflictObjects);
		Debug.Log (typeof(InterstitialAdConflictObjects).ToString()+"InterstitialAdConflictObjects --> HideAllConflictObjects : Count  " + allConflictObjects.Count + " --> Time : " + Time.time);
		for (int i = 0; i < allConflictObjects.Count; i++) {
			// Objects are hidden by scaling them to zero, not by deactivating them, so they keep
			// running and are not restored here.
			if (allConflictObjects [i] != null && allConflictObjects [i].localScale != Vector3.zero) {
				allConflictObjects [i].localScale = Vector3.zero;
			}
		}
	}

	static void ClearNullElement (ref List<Transform> list)
	{
		for (int i = 0; i < list.Count; i++) {
			if (list [i] == null) {
				list.RemoveAt (i);
				i--;
			}
		}
	}
}
