using UnityEngine;

/// <summary>
/// Swaps drum pad and adjustor sprites to the new atlas for every pad child.
/// </summary>
public class smenaknopok : MonoBehaviour {
    public UIAtlas _atlas;
    GameObject ch;
    GameObject ch1;
	void Start () {
        foreach (Transform child in transform)
        {
           // Each child must hold the adjustor at index 0 and the pad button at index 1.
           ch = child.GetChild(1).gameObject;
            ch1 = child.GetChild(0).gameObject;

            if (ch.GetComponentInChildren<UISprite>().spriteName == "b_pad0")
            {
                // Atlas goes first so the new sprite name is looked up in it.
                ch.GetComponentInChildren<UISprite>().atlas = _atlas;
                ch.GetComponentInChildren<UISprite>().spriteName = "pad_off";


                ch.GetComponent<UIButton>().normalSprite = "pad_off";
                ch.GetComponent<UIButton>().hoverSprite = "pad_off";
                ch.GetComponent<UIButton>().pressedSprite = "pad_on";
            }

            if (ch1.GetComponentInChildren<UISprite>().spriteName == "adjustor0")
            {
                ch1.GetComponentInChildren<UISprite>().atlas = _atlas;
                ch1.GetComponentInChildren<UISprite>().spriteName = "slider-pads";


                // Both knob states get one sprite, so the knob looks the same either way.
                ch1.GetComponent<UIKnob>().playSprite = "slider-pads";
                ch1.GetComponent<UIKnob>().pauseSprite = "slider-pads";
            }

        }
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
