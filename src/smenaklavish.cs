using UnityEngine;

/// <summary>
/// Swaps piano key sprites to the new atlas, matching keys by their current sprite name.
/// </summary>
public class smenaklavish : MonoBehaviour
{
    public UIAtlas _atlas;
    GameObject ch;
	void Start () {
        foreach (Transform child in transform)
        {
            ch = child.gameObject ;
            // Only keys still on the old sprite names change; any other key is left alone.
            if (ch.GetComponentInChildren<UISprite>().spriteName == "piano_white0_android")
            {
                // Atlas must be set before the sprite name so the name resolves in the new atlas.
                ch.GetComponentInChildren<UISprite>().atlas = _atlas;
                ch.GetComponentInChildren<UISprite>().spriteName = "key-white_off";

                // The button states must match the new names, or hover and release restore the old
                // graphic.
                ch.GetComponent<UIButton>().normalSprite = "key-white_off";
                ch.GetComponent<UIButton>().hoverSprite = "key-white_off";
                ch.GetComponent<UIButton>().pressedSprite = "key-white_on";
                

            }
            if (ch.GetComponentInChildren<UISprite>().spriteName == "piano_black0_android")
            {
                ch.GetComponentInChildren<UISprite>().atlas = _atlas;
                ch.GetComponentInChildren<UISprite>().spriteName = "key-black_off";
                

                ch.GetComponent<UIButton>().normalSprite = "key-black_off";
                ch.GetComponent<UIButton>().hoverSprite = "key-black_off";
                ch.GetComponent<UIButton>().pressedSprite = "key-black_on";
            }
        }

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
