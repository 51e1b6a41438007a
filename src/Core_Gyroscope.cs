/*
 * Turns on the device gyroscope at start and flips isEnable on each click of the "Enable" button;
 * isEnable starts false in Awake.
 */
using UnityEngine;

public class Core_Gyroscope : Core {

    float V_x;
    float V_x_old;
    public float V_okrugl = 3.0f;

    public GameObject CrossFader;

    bool isEnable;

    public override void _OnClick(GameObject obj)
    {
        switch (GetFunc(obj)) {
            case "Enable":
                {
                    isEnable = !isEnable;
                }; break;
        }
    }

    void Awake()
    {
        _init(buttons, functions);
        isEnable = false;
    }

    void Start()
    {
        Input.gyro.enabled = true;
    }

    void Update()
    {
    }

}
