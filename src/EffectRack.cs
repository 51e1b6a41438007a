using UnityEngine;
using System.Collections.Generic;

public class EffectRack : MonoBehaviour {
	
	//Distortion Effect parameters
	private Distortion distortion;
	public bool	distortion_enabled;
	[Range(0,1)]public float	dist_gain;
	[Range(0,1)]public float	dist_tone;
	[Range(0,1)]public float	dist_level;
	
	//Delay Effect parameters
	private Delay delay;
	public bool	delay_enabled;
	[Range(0,1)]  public float	del_delay;		//Delay time
	[Range(0,1)]  public float	del_decay;		//Decay is realized with Feedback
	[Range(0,1)]  public float    del_mix;        //Mix level of the effect
	private float delay_previous;
	
	//Reverb Effect parameters
	private Reverb reverb;
	public bool reverb_enabled;
	[Range(0,1)]  public float    rev_decay;  	//Decay level
	[Range(0,1)]  public float    rev_mix;        //Mix level of the effect

	//Equalizer Effect parameters
	private Equalizer eq;
	public bool eq_enabled;
	[Range(0,1)]
	public float eq_low, eq_mid,eq_high;
	[Range(0,1)]
	public float eq_0,eq_1,eq_2,eq_3,eq_4,eq_5,eq_6,eq_7;
	//Compressor Effect parameters
	private Compressor compressor;
	public bool compressor_enabled;
	[Range(0,1)] public float com_thresh;        //Compressor Threshold
	[Range(0,1)] public float com_rate;			//Ration of compression
	[Range(0,1)] public float com_gain;			//Makeup gain
	
	//List of effects 
	private List<SoundEffect> effects;
	
	//Sample rate of the device
	[HideInInspector]
	public int sampleRate;
	//Buffer size in samples of the device
	[HideInInspector]
	public int bufferSize;
	//Number of buffers of the device
	[HideInInspector]
	public int numBuffers;
	
	//This boolean is controlled via the OnApplicationPause event
	[HideInInspector]
	public bool ready;
	
	//This boolean is to avoid the OnApplicationPause to trigger before the Awake event. 
	private bool start=true;
	
	//Retrieve the device perrformance parameters
	void Awake (){
		// These are read in Awake so they are set before any Start runs.
		sampleRate = AudioSettings.outputSampleRate;
		AudioSettings.GetDSPBufferSize(out bufferSize, out numBuffers);
	}
	
	//Create and add the effects
	void Start () {
		effects = new List<SoundEffect>();

		//Add In ind that order if you want to change the order
		delay_enabled = true;
		reverb_enabled = true;
		
		// The list order is the processing order: equalizer, then delay, then reverb. Each effect
		// works on the previous one's output.
		eq = new Equalizer(8);
		eq.effectEnabled = eq_enabled = true;
		effects.Add(eq);

		delay = new Delay(1f);
		delay.SetDelay(del_delay);
		delay.SetDecay(del_decay);
		delay.SetMixLevel(del_mix);
		// Delay and reverb end up disabled here. Update keeps effectEnabled matched to these
		// flags.
		delay.effectEnabled =  delay_enabled =false;
		effects.Add(delay);

		reverb = new Reverb(8);
		reverb.SetDecay(rev_decay);
		reverb.SetMixLevel(rev_mix);
		reverb.effectEnabled = reverb_enabled =false;
		effects.Add(reverb);
		
		// This is set last so the audio callback never walks the list before every effect is
		// added.
		ready = true;
	}
	
	/// <summary>
	/// Flag changes from the inspector, ChngDelay or ChngReverb reach the effects only on the next
	/// frame.
	/// </summary>
	void Update(){
		//This boolean is used to toggle the effect at the inspector
		if (delay.effectEnabled!=delay_enabled ) {
			delay.effectEnabled =delay_enabled;
			delay.SetDelay(del_delay);
			delay.SetDecay(del_decay);
			delay.SetMixLevel(del_mix);
		}

		//This boolean is used to toggle the effect at the inspector
		if (reverb.effectEnabled!=reverb_enabled) {
			reverb.effectEnabled = reverb_enabled;
			reverb.SetDecay(rev_decay);
			reverb.SetMixLevel(rev_mix);
		}

		if (eq.effectEnabled != eq_enabled)
			eq.effectEnabled = eq_enabled;
	}
	
	/// <summary>
	/// This pushes eq_0..eq_7 into the 8 bands built in Start. Update never does this, so it must
	/// be called after the fields change.
	/// </summary>
	public void setbands () {
		eq.SetBandLevel (0, eq_0);
		eq.SetBandLevel (1, eq_1);
		eq.SetBandLevel (2, eq_2);
		eq.SetBandLevel (3, eq_3);
		eq.SetBandLevel (4, eq_4);
		eq.SetBandLevel (5, eq_5);
		eq.SetBandLevel (6, eq_6);
		eq.SetBandLevel (7, eq_7);
	}


	//Controlling start and pause
	void OnApplicationPause(bool pauseStatus) {
		// Only the first callback is ignored. After that, processing stops while paused and
		// resumes on return.
		if (start){
			start = false;
			return;
		}
			ready = !pauseStatus;
	}
	void OnDestroy(){
		// Stops the audio callback from using the effects once this component is gone.
		ready = false;
	}	
	
	//Iterates between the effects samples and calculates them
	void OnAudioFilterRead(float[] data, int channels){
		if (ready) {
			// The loop steps one frame at a time and treats the first two samples of each frame as
			// left and right. For example, 2048 floats in stereo make 1024 frames.
			for (int i = 0; i < data.Length; i += channels) {
				NextSample(ref data[i], ref data[i + 1]);
			}
		}
	}
	void NextSample(ref float sample_l,ref float sample_r){
		for(int e=0;e<effects.Count;e++)
			effects[e].NextSample(ref sample_l,ref sample_r);
	}
	
	//Methods to control Effect properties
	public void SetDelayValue(float _value){		
		// The decay is scaled so full slider gives 0.7, and 0.5 gives 0.35. Any positive value
		// sets the mix to 0.5, and zero sets it to 0.
		del_decay = _value * 0.7f;        
	
		if(del_decay>0){
			del_delay = 1; 
			del_mix = 0.5f;
		}else{
			del_delay = 0; 
			del_mix = 0;	
		}
		// New numbers reach the effect while it is enabled. Otherwise the fields keep them until
		// Update enables it.
		if (delay_enabled){
			delay.SetDelay(del_delay);
			delay.SetDecay(del_decay); 
			delay.SetMixLevel(del_mix);
		}
	}
	
	public void SetReverbValue(float _value){		
		rev_mix = _value;
		
		// Any positive mix uses a fixed decay of 0.3.
		if(rev_mix>0)
			rev_decay = 0.3f;
		else
			rev_decay = 0;

		if (reverb_enabled){
			reverb.SetDecay(rev_decay);
			reverb.SetMixLevel(rev_mix);
		}
	}
	
	public void ChngDelay(bool flag){
		delay_enabled = flag;
	}

	public void ChngReverb(bool flag){
		reverb_enabled = flag;
	}
	
}
