/*
 * Maps a crossfader bar position to two channel multipliers and applies them to the left and right
 * player volumes. Each volume is also scaled by a shared base volume and by that channel's own
 * slider. Awake subscribes OnValueChange to the bar's onChange, so every move recomputes both
 * volumes. A double click on the "fader" object sets the slider back to 0.5.
 */
using UnityEngine;

public class Core_CrossFader : Core {

    public GameObject left_vol;
    public GameObject right_vol;

    private float lv;
    private float rv;

    public override void _OnDoubleClick(GameObject obj)
    {
        switch (GetFunc(obj)) {
            // Фейдер
            case "fader":
                {
                    GetComponent<UISlider>().value = 0.5f;
                }; break;

        }
    }

    /// <summary>
    /// Left of centre only the right channel fades: multiRight = log2(2v + 1), so v = 0 gives 0, v
    /// = 0.25 gives about 0.585, and v near 0.5 gives 1. Right of centre the left channel follows
    /// the mirrored curve log2(3 - 2v), which gives about 0.585 at 0.75 and 0 at 1.
    /// </summary>
    public void OnValueChange()
    {
        if (GetComponent<UIScrollBar>().value == 0.5) {
            swop.multiLeft = 1.0f;
            swop.multiRight = 1.0f;

            GetObjByFunc("PlayerLeft")[0].GO.audio.volume = swop.volumeLeft * 1.0f * left_vol.GetComponent<UISlider>().value;
            GetObjByFunc("PlayerRight")[0].GO.audio.volume = swop.volumeRight * 1.0f * right_vol.GetComponent<UISlider>().value;
        }

        if (GetComponent<UIScrollBar>().value < 0.5) {
            swop.multiLeft = 1.0f;
            swop.multiRight = Mathf.Log(GetComponent<UIScrollBar>().value * 2 + 1.0f, 2f);

            GetObjByFunc("PlayerLeft")[0].GO.audio.volume = swop.volumeLeft * 1.0f * left_vol.GetComponent<UISlider>().value;
            GetObjByFunc("PlayerRight")[0].GO.audio.volume = swop.volumeRight * swop.multiRight * right_vol.GetComponent<UISlider>().value;
        }

        if (GetComponent<UIScrollBar>().value > 0.5) {
            swop.multiLeft = Mathf.Log((1.0f - GetComponent<UIScrollBar>().value - 0.5f + 1.0f) * 2, 2f);
            swop.multiRight = 1.0f;

            GetObjByFunc("PlayerLeft")[0].GO.audio.volume = swop.volumeLeft * swop.multiLeft * left_vol.GetComponent<UISlider>().value;
            GetObjByFunc("PlayerRight")[0].GO.audio.volume = swop.volumeRight * 1.0f * right_vol.GetComponent<UISlider>().value;
        }
    }

    void Awake()
    {
        _init(buttons, functions);

        EventDelegate.Add(GetComponent<UIScrollBar>().onChange, this.OnValueChange);
    }

    void Start()
    {
    }

	void OnDoubleClick () {
	}

    void Update()
    {
    }

}
