/*
 * Shows or hides the labels on a set of pad buttons with one "switcher" button. Awake finds each
 * pad's label and hides it, so toggling works only after Awake has filled Labels. isOn starts
 * false, so the first click shows all the labels.
 */
using UnityEngine;

public class Core_HotKey : Core {
    public GameObject[] Pads;

    private UILabel[] Labels;

    private bool isOn;

    /// <summary>
    /// Thirty keys: the ten digit keys, then letters in keyboard rows from Q to Z.
    /// </summary>
    private UnityEngine.KeyCode[] _keyCode = new UnityEngine.KeyCode[] {
        KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4,
        KeyCode.Alpha5, KeyCode.Alpha6, KeyCode.Alpha7, KeyCode.Alpha8,
        KeyCode.Alpha9, KeyCode.Alpha0, 
        KeyCode.Q, KeyCode.W, KeyCode.E, KeyCode.R,
        KeyCode.T, KeyCode.Y, KeyCode.U, KeyCode.I,
        KeyCode.O, KeyCode.P, KeyCode.A, KeyCode.S,
        KeyCode.D, KeyCode.F, KeyCode.G, KeyCode.H,
        KeyCode.J, KeyCode.K, KeyCode.L, KeyCode.Z
    };

    public override void _Start(GameObject obj)
    {
        switch (GetFunc(obj)) {
        }
    }

    public override void _OnClick(GameObject obj)
    {
        switch (GetFunc(obj)) {
            case "switcher":
                {
                    if (isOn) {
                        DisableAll();
                    } else {
                        EnableAll();
                    }
                    isOn = !isOn;
                }; break;
        }
    }

    void DisableAll()
    {
        foreach (var item in Labels) {
            item.enabled = false;
        }
    }

    void EnableAll()
    {
        foreach (var item in Labels) {
            item.enabled = true;
        }
    }

    void Awake()
    {
        _init(buttons, functions);

        Labels = new UILabel[Pads.Length];
        for (int i = 0; i < Pads.Length; i++) {
            // Each pad needs a child named "Button" that has a child named "Label".
            Labels[i] = Pads[i].transform.FindChild("Button").FindChild("Label").GetComponent<UILabel>();
            Labels[i].enabled = false;
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }

}
