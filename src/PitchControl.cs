/*
 * Drives the player's audio volume from this object's UISlider, which starts at half.
 */
using UnityEngine;

public class PitchControl : MonoBehaviour {

	public GameObject player;
	
	// Use this for initialization
	private void Start () {
		EventDelegate.Add(GetComponent<UISlider>().onChange,()=>{
			
			player.audio.volume =GetComponent<UISlider>().value;
			
		});
		
		GetComponent<UISlider>().value = .5f;
		
	}
}
