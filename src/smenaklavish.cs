/*
 * At startup, moves the piano keys that are direct children of this object onto the given atlas.
 * Each key whose sprite still has the old white or black name gets new off and on sprites, and
 * keys with other names are left as they are.
 */
using UnityEngine;

public class smenaklavish : MonoBehaviour
{
    public UIAtlas _atlas;
    GameObject key;
	void Start () {
        foreach (Transform child in transform)
        {
            key = child.gameObject ;
            // Each child needs a UISprite on itself or below it and a UIButton on itself.
            if (key.GetComponentInChildren<UISprite>().spriteName == "piano_white0_android")
            {
                key.GetComponentInChildren<UISprite>().atlas = _atlas;
                key.GetComponentInChildren<UISprite>().spriteName = "key-white_off";

                // Normal and hover both use the off image, so a key lights only while pressed.
                key.GetComponent<UIButton>().normalSprite = "key-white_off";
                key.GetComponent<UIButton>().hoverSprite = "key-white_off";
                key.GetComponent<UIButton>().pressedSprite = "key-white_on";
                

            }
            if (key.GetComponentInChildren<UISprite>().spriteName == "piano_black0_android")
            {
                key.GetComponentInChildren<UISprite>().atlas = _atlas;
                key.GetComponentInChildren<UISprite>().spriteName = "key-black_off";
                

                key.GetComponent<UIButton>().normalSprite = "key-black_off";
                key.GetComponent<UIButton>().hoverSprite = "key-black_off";
                key.GetComponent<UIButton>().pressedSprite = "key-black_on";
            }
        }

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
