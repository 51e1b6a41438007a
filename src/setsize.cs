using UnityEngine;

public class setsize : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
        // Runs RefreshSlider after half a second, once the slider has laid itself out.
        Invoke("RefreshSlider", 0.5f);


        // Aspect ratio 1.5 or below, e.g. 1024x768 gives 1.33, shrinks handles to 60.
        if ((float)Screen.width / Screen.height <= 1.5f)
        {
            GameObject childObject;
            foreach (Transform child in transform)
            {
                childObject = child.gameObject;
                if ((childObject.GetComponent<UISlider>() != null) )
                {
                    // Assumes every slider child keeps its handle sprite at child index 2.
                    childObject.transform.GetChild(2).gameObject.GetComponent<UISprite>().width = 60;
                    childObject.transform.GetChild(2).gameObject.GetComponent<UISprite>().height = 60;
                }
            }

        }
        else
        {
            // Wider screens, e.g. 1920x1080 at 1.78, size only the slider at parent child 4.
            transform.parent.GetChild(4).GetChild(2).gameObject.GetComponent<UISprite>().width = 84;
            transform.parent.GetChild(4).GetChild(2).gameObject.GetComponent<UISprite>().height =84;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    private void RefreshSlider()
    {
       
        // Nudging the value up and back makes the slider refresh its handle position.
        float value = transform.parent.GetChild(4).gameObject.GetComponent<UISlider>().value;
        transform.parent.GetChild(4).gameObject.GetComponent<UISlider>().value += 0.1f;
        Transform p = gameObject.transform.parent.GetChild(4).GetChild(2);
        Vector3 pos = p.localPosition;
        pos.Set(p.localPosition.x, 0f, 0f);
        p.localPosition = pos;
        transform.parent.GetChild(4).gameObject.GetComponent<UISlider>().value = value;
    }
}
