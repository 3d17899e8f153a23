/*
 * Scrolls three texture offsets on this object's material every frame, each in proportion to a
 * counter that grows by addIndex / 100 per frame.
 */
using UnityEngine;
public class WaterUV : MonoBehaviour {
	
	public float main_scrollSpeedx  = 0.06F;
	public float main_scrollSpeedy  = 0.03F;
	
	
	public float wt_scrollSpeedx ;
	public float wt_scrollSpeedy = -0.5f;
	
	public float ff;
	
	public float addIndex = 1;
	
	public float unUp;
	
	void Update () 
	{
		// With addIndex 1, ff grows 0.01 per frame and wraps to 0 after about 60,000 frames.
		ff += addIndex / 100;
		
		if (ff > 600)
		{
			ff = 0;
		}
		
		// unUp scales this texture's scroll. At its default of 0, _NormalTex2 stays still.
		GetComponent<Renderer>().material.SetTextureOffset("_NormalTex2",new Vector2(-main_scrollSpeedx * ff * unUp , 0 )); 
		GetComponent<Renderer>().material.SetTextureOffset("_NormalTex"  ,new Vector2( main_scrollSpeedx * ff , main_scrollSpeedy * ff )); 
		GetComponent<Renderer>().material.SetTextureOffset("_WaterTex2",new Vector2( wt_scrollSpeedx * ff , wt_scrollSpeedy * ff )); 
	}
	

}
