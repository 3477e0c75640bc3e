using UnityEngine;

/// <summary>
/// The player's counterpart of ai_car: shows the health that CarDamage sends as power_get on the bar.
/// </summary>
public class player_car : MonoBehaviour {
	public GameObject speedBar;
	void power_get(float power){
		// Kept in 0 to 0.5 as the x scale, with the bar's left edge fixed, as ai_car shows its own.
		power=Mathf.Clamp(power,0,.5f);
		speedBar.transform.localScale=new Vector3(power,speedBar.transform.localScale.y,speedBar.transform.localScale.z);
		speedBar.transform.localPosition=new Vector3(speedBar.transform.localScale.x*2.1f-1.05f,speedBar.transform.localPosition.y,speedBar.transform.localPosition.z);
	}
}
