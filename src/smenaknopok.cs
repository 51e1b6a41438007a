/*
 * At startup, moves the pad controls under this object onto the given atlas. Each direct child
 * needs at least two children: index 1 is the pad button and index 0 the adjustor knob. Each one
 * is changed only if its sprite still has the old name.
 */
using UnityEngine;

public class smenaknopok : MonoBehaviour {
    public UIAtlas _atlas;
    GameObject pad;
    GameObject adjustor;
	void Start () {
        foreach (Transform child in transform)
        {
           pad = child.GetChild(1).gameObject;
            adjustor = child.GetChild(0).gameObject;

            if (pad.GetComponentInChildren<UISprite>().spriteName == "b_pad0")
            {
                pad.GetComponentInChildren<UISprite>().atlas = _atlas;
                pad.GetComponentInChildren<UISprite>().spriteName = "pad_off";


                pad.GetComponent<UIButton>().normalSprite = "pad_off";
                pad.GetComponent<UIButton>().hoverSprite = "pad_off";
                pad.GetComponent<UIButton>().pressedSprite = "pad_on";
            }

            if (adjustor.GetComponentInChildren<UISprite>().spriteName == "adjustor0")
            {
                adjustor.GetComponentInChildren<UISprite>().atlas = _atlas;
                adjustor.GetComponentInChildren<UISprite>().spriteName = "slider-pads";


                // Play and pause share one sprite, so the knob looks the same in both states.
                adjustor.GetComponent<UIKnob>().playSprite = "slider-pads";
                adjustor.GetComponent<UIKnob>().pauseSprite = "slider-pads";
            }

        }
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
