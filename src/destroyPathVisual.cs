using UnityEngine;

/// <summary>
/// The panel with a saved recording's path; a click on the rec button (SaveRec) removes it.
/// </summary>
public class destroyPathVisual : Core {

    public GameObject SaveRec;

    public override void _OnClick(GameObject obj)
    {
        switch (GetFunc(obj)) {
            case "SaveRec":
                {
                    Destroy(gameObject);
                }; break;
        }
    }
}
