/*
 * At Start, sets this MeshRenderer's sorting layer to layerName and its order to 0.
 */
using UnityEngine;
public class MeshOrderSetting : MonoBehaviour 
{
	public string layerName = string.Empty;
	// Use this for initialization
	void Start () 
	{
		var tMesh = this.GetComponent<MeshRenderer>();
		tMesh.sortingLayerName = layerName;
		tMesh.sortingOrder = 0;
	}
}
