/*
 * Tracks the colliders inside this trigger, ignoring objects named "groundLayer", and treats the
 * cell as occupied while any remain. Each enter or exit updates the list, fires OnTriggerChange
 * only when the occupied state flips, then shows ObjNoraml when free and ObjUnable when occupied.
 */
using UnityEngine;
using System.Collections.Generic;

public class CellCollider : MonoBehaviour {

	public GameObject ObjNoraml;
	public GameObject ObjUnable;
	public System.Action OnTriggerChange;
	public bool IsTrigger = false;

	List<int> triggerIds = new List<int>();

	public void ClearTrigger(){
		triggerIds.Clear();
	}

	// Use this for initialization
	void Start () {
		if (ObjNoraml) {
			ObjNoraml.SetActive(true);
		}
		if (ObjUnable) {
			ObjUnable.SetActive(false);
		}
	}
	
	void OnTriggerEnter(Collider col){
		if (col.gameObject.name == "groundLayer") {
			return;
		}
		triggerIds.Add (col.transform.GetInstanceID ());
		CheckTrigger ();
		UpdateTrigger ();
	}
	void OnTriggerExit(Collider col){
		if (col.gameObject.name == "groundLayer") {
			return;
		}
		// Remove drops one matching entry, so a collider that entered twice needs two exits before
		// the cell counts as free again.
		triggerIds.Remove (col.transform.GetInstanceID ());
		CheckTrigger ();
		UpdateTrigger ();
	}
	void CheckTrigger(){
		bool result = triggerIds.Count > 0;
		bool IsChange = false;
		if (result != IsTrigger) {
			IsChange = true;
		}
		IsTrigger = result;
		if (IsChange && OnTriggerChange != null) {
			OnTriggerChange ();
		}
	}
	void UpdateTrigger(){
		if (ObjNoraml) {
			ObjNoraml.SetActive (IsTrigger == false);
		}
		if (ObjUnable) {
			ObjUnable.SetActive (IsTrigger == true);
		}
	}
}
