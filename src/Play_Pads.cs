/*
 * Plays the object's clip on each press and keeps the button looking pressed until the clip's
 * length has passed.
 */
using UnityEngine;
using System.Collections;

public class Play_Pads : MonoBehaviour {

	private float time;
	private void Start () {
	
	}
	void OnPress (bool ispressed)
	{
		if(ispressed){
			_playPads();
		}

	}

	public void _playPads(){
		GetComponent<UIButton>().state = UIButtonColor.State.Pressed;
		time = audio.clip.length;
		audio.PlayOneShot(audio.clip);
		// A re-press stops the earlier wait, so the timer restarts from the new press.
		StopAllCoroutines();
		StartCoroutine("start");
		
	}
	IEnumerator start(){
	yield return new  WaitForSeconds(time);
	GetComponent<UIButton>().state = UIButtonColor.State.Normal;	
	}
	void Update () {
	
	}

}
