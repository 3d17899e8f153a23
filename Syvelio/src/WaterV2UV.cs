/*
 * Scrolls _NormalTex and _WaterTex2 on a material cached in Start. The per-frame counter works as
 * in WaterUV.
 */
using UnityEngine;

public class WaterV2UV : MonoBehaviour {

	public float main_scrollSpeedx  = 0.06F;
	public float main_scrollSpeedy  = 0.03F;
	public float wt_scrollSpeedx ;
	public float wt_scrollSpeedy = -0.5f;
	private float ff;
	public float addIndex = 1;

	private Material mat;

	// Use this for initialization
	void Start () 
	{
		this.mat = GetComponent<Renderer>().material;
	}
	
	// Update is called once per frame
	void Update () 
	{
		ff += addIndex / 100;
		
		mat.SetTextureOffset("_NormalTex",new Vector2( main_scrollSpeedx * ff , main_scrollSpeedy * ff )); 
		mat.SetTextureOffset("_WaterTex2",new Vector2( wt_scrollSpeedx * ff , wt_scrollSpeedy * ff )); 

		// The wrap check comes after the offsets are set, so one frame uses an ff just above 600.
		if (ff > 600)
		{
			ff = 0;
		}
	
	}
}
