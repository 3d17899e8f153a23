/*
 * At start, swaps the normal water object for the V2 water object when the GPU name contains
 * "Mali". Otherwise both keep their scene settings.
 */
using UnityEngine;

public class WaterSelect : MonoBehaviour {

	public GameObject normalWater;
	public GameObject waterV2;



	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () 
	{
		if (this.UseWaterV2())
		{
			normalWater.SetActive(false);
			waterV2.SetActive(true);
		}
	}

	private bool UseWaterV2()
	{
		string gpuName = SystemInfo.graphicsDeviceName;
		Debug.Log("WaterSelect.UseWaterV2:" + gpuName);
		// The match is case-sensitive.
		if(gpuName.IndexOf("Mali") >= 0)
		{
			Debug.Log("WaterSelect.UseWaterV2 true");
			return true;
		}
		return false;
	}

}
