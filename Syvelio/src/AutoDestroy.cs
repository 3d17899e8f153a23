/*
 * Destroys its GameObject once a countdown, reduced each frame by elapsed time times a speed
 * factor, reaches zero, or as soon as the component is disabled.
 */
using UnityEngine;

public class AutoDestroy:MonoBehaviour, IAccelerable {	
	public float time;
	public float timefact = 1;
	
	public GameObject go{
		get{
			return this.gameObject;
		}
	}
	float IAccelerable.timefact{
		get{ return timefact; }
		set{ 

			timefact = value;		

			ParticleSystem ps = GetComponent<ParticleSystem>();
			if( ps != null ){
				// A factor of 2 halves particle lifetime, matching the doubled countdown rate.
				ps.startLifetime  /= timefact;
			}
		}
	}

	public void Set(float time, float timefact){		
		this.time = time;
		this.timefact = timefact;
	}
	
	protected void OnDisable() {
		if( gameObject )
			Destroy( gameObject );		
	}

	void Update () {
		time = time - Time.deltaTime * timefact;
		if(time <= 0 )
			Destroy(gameObject);
	}
}
