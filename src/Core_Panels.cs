/*
 * Links sliding panels on four screen edges to their control buttons and keeps open panels from
 * clashing. Start wraps each panel in a SlidePanel keyed by its control object, links every
 * control to "Control", hides the optional add and preset objects and sets finish callbacks that
 * swap button sprites and label colours. A control click closes the panels that would overlap,
 * toggles the clicked one and sets "Close" as the escape message. Receiving "Close" hides every
 * panel and clears that message.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;


public class Core_Panels : Core {

    public UnityEngine.GameObject[] LeftPanels;
    public UnityEngine.GameObject[] RightPanels;
    public UnityEngine.GameObject[] TopPanels;
    public UnityEngine.GameObject[] BotPanels;

    public UnityEngine.GameObject[] LeftControls;
    public UnityEngine.GameObject[] RightControls;
    public UnityEngine.GameObject[] TopControls;
    public UnityEngine.GameObject[] BotControls;

    public UnityEngine.GameObject LeftAdd;
    public UnityEngine.GameObject RightAdd;

    public UnityEngine.GameObject Preset;

    /// <summary>
    /// Keyed by the control button, so a click on a control finds its panel directly; using the
    /// same control twice makes Dictionary.Add throw.
    /// </summary>
    Dictionary<UnityEngine.GameObject, SlidePanel> Panels = new Dictionary<UnityEngine.GameObject, SlidePanel>();

    /// <summary>
    /// Side lists passed to HandelPanel to close every open panel on those sides in one call.
    /// </summary>
    private SlidePanel.Sides[] CloseTopBot = new SlidePanel.Sides[]{
        SlidePanel.Sides.Top,
        SlidePanel.Sides.Bot};

    private SlidePanel.Sides[] CloseLeftRight = new SlidePanel.Sides[]{
        SlidePanel.Sides.Left,
        SlidePanel.Sides.Right};

    public override void _OnClick(GameObject obj)
    {
        switch (GetFunc(obj)) {
            // Panel operating
            case "Control":
                {
                    // A left or right control closes any open top and bottom panels but leaves
                    // other side panels open. A top or bottom control closes any open left and
                    // right panels and every open panel on the opposite edge, so Top closes Bot
                    // and Bot closes Top.
                    if (Panels[obj].Side == SlidePanel.Sides.Left || Panels[obj].Side == SlidePanel.Sides.Right) {
                        HandelPanel.CloseAllPanel(Panels.Values.ToList<SlidePanel>(), CloseTopBot);
                    } else {
                        HandelPanel.CloseAllPanel(Panels.Values.ToList<SlidePanel>(), CloseLeftRight);
                        HandelPanel.CloseAllPanel(
                            Panels.Values.ToList<SlidePanel>(), 
                            (Panels[obj].Side == SlidePanel.Sides.Top) ? SlidePanel.Sides.Bot : SlidePanel.Sides.Top
                        );
                    }
                    // When a closed bottom panel is opened, any other open bottom panels are
                    // closed first. The clicked panel itself is skipped because it is not open
                    // yet, so opening one bottom panel closes the others.
                    if ((Panels[obj].Side == SlidePanel.Sides.Bot) && (!Panels[obj].isOpen)) {
                        HandelPanel.CloseAllPanel(Panels.Values.ToList<SlidePanel>(), SlidePanel.Sides.Bot);
                        Panels[obj].OpenClose();
                    } else {
                        Panels[obj].OpenClose();
                    }
                    // The escape message is set after every control click, including one that
                    // closes its panel.
                    SetEscapeMessege("Close");
                }
                break;
        }
    }
    public override void _ReciveMessage (string func, int from)
    {
        switch (func) {
            case "Close":
                {
                    // The one-argument overload hides every panel regardless of side.
                    HandelPanel.CloseAllPanel(Panels.Values.ToList<SlidePanel>());
                    SetEscapeMessege(string.Empty);
                }
                break;
        }
    }

    #region Inits
    /// <summary>
    /// _controls needs at least as many entries as _panels. Each control gets a new SlidePanel,
    /// whose constructor already positions the control and sets up its tweens.
    /// </summary>
    void AddPanelsToDictionary(UnityEngine.GameObject[] _panels, UnityEngine.GameObject[] _controls, SlidePanel.Sides _side)
    {
        for (int i = 0; i < _panels.Length; i++) {
            Panels.Add(_controls[i], new SlidePanel(_panels[i], _controls[i], _side));
            Associate(_controls[i], "Control");
        }
    }
    #endregion

    #region This
    void Awake()
    {
        // Unlike the other Cores here, this one runs base.Awake() instead of calling _init
        // directly.
        base.Awake();
    }

    void Start()
    {
        // Panels
        AddPanelsToDictionary(LeftPanels, LeftControls, SlidePanel.Sides.Left);
        AddPanelsToDictionary(RightPanels, RightControls, SlidePanel.Sides.Right);
        AddPanelsToDictionary(TopPanels, TopControls, SlidePanel.Sides.Top);
        AddPanelsToDictionary(BotPanels, BotControls, SlidePanel.Sides.Bot);
        // LeftAdd and RightAdd are hidden here only when both exist; later they are shown and
        // hidden with the first left and right panels.
        if (LeftAdd != null && RightAdd != null) {
            LeftAdd.SetActive(false);
            RightAdd.SetActive(false);
        }
        if (Preset != null) {
            Preset.SetActive(false);
        }

        // Action for panels
        Panels[LeftControls[0]].OnAfterOpen = () => {
            SetSprite(LeftControls[0], "btn_list_on_l", "Background");
            if (LeftAdd != null) {
                LeftAdd.SetActive(true);
            }
        };
        Panels[LeftControls[0]].OnAfterClose = () => {
            SetSprite(LeftControls[0], "btn_list_off_l", "Background");
            if (LeftAdd != null) {
                LeftAdd.SetActive(false);
            }
        };
        Panels[RightControls[0]].OnAfterOpen = () => {
            SetSprite(RightControls[0], "btn_list_on", "Background");
            if (RightAdd != null) {
                RightAdd.SetActive(true);
            }
        };
        Panels[RightControls[0]].OnAfterClose = () => {
            SetSprite(RightControls[0], "btn_list_off", "Background");
            if (RightAdd != null) {
                RightAdd.SetActive(false);
            }
        };
        Panels[LeftControls[1]].OnAfterOpen = () => {
            SetSprite(LeftControls[1], "btn_volume_on_l", "Background");
        };
        Panels[LeftControls[1]].OnAfterClose = () => {
            SetSprite(LeftControls[1], "btn_volume_off_l", "Background");
        };
        Panels[RightControls[1]].OnAfterOpen = () => {
            SetSprite(RightControls[1], "btn_volume_on", "Background");
        };
        Panels[RightControls[1]].OnAfterClose = () => {
            SetSprite(RightControls[1], "btn_volume_off", "Background");
        };
        Panels[RightControls[2]].OnAfterOpen = () => {
            SetSprite(RightControls[2], "btn_fx_on", "Background");
        };
        Panels[RightControls[2]].OnAfterClose = () => {
            SetSprite(RightControls[2], "btn_fx_off", "Background");
        };
        Panels[LeftControls[2]].OnAfterOpen = () => {
            SetSprite(LeftControls[2], "btn_fx_on_l", "Background");
        };
        Panels[LeftControls[2]].OnAfterClose = () => {
            SetSprite(LeftControls[2], "btn_fx_off_l", "Background");
        };

        // Tab controls 0, 2, 3 and 4 turn their label white when open and orange (0.99, 0.43, 0)
        // when closed.
        Panels[BotControls[0]].OnAfterOpen = () => {
            SetSprite(BotControls[0], "btn_tab_on", "Background");
            BotControls[0].GetComponentInChildren<UILabel>().color = Color.white;
        };
        Panels[BotControls[0]].OnAfterClose = () => {
            SetSprite(BotControls[0], "btn_tab_off", "Background");
            BotControls[0].GetComponentInChildren<UILabel>().color = new Color(0.99f, 0.43f, 0f, 1f);
        };
        Panels[BotControls[1]].OnAfterOpen = () => {
            SetSprite(BotControls[1], "b_square_options1", "Background");
        };
        Panels[BotControls[1]].OnAfterClose = () => {
            SetSprite(BotControls[1], "b_square_options0", "Background");
        };
        Panels[BotControls[2]].OnAfterOpen = () => {
            SetSprite(BotControls[2], "btn_tab_on", "Background");
            BotControls[2].GetComponentInChildren<UILabel>().color = Color.white;
        };
        Panels[BotControls[2]].OnAfterClose = () => {
            SetSprite(BotControls[2], "btn_tab_off", "Background");
            BotControls[2].GetComponentInChildren<UILabel>().color = new Color(0.99f, 0.43f, 0f, 1f);
        };
        Panels[BotControls[3]].OnAfterOpen = () => {
            SetSprite(BotControls[3], "btn_tab_on", "Background");
            BotControls[3].GetComponentInChildren<UILabel>().color = Color.white;
        };
        Panels[BotControls[3]].OnAfterClose = () => {
            SetSprite(BotControls[3], "btn_tab_off", "Background");
            BotControls[3].GetComponentInChildren<UILabel>().color = new Color(0.99f, 0.43f, 0f, 1f);
        };
        Panels[BotControls[4]].OnAfterOpen = () => {
            SetSprite(BotControls[4], "btn_tab_on", "Background");
            BotControls[4].GetComponentInChildren<UILabel>().color = Color.white;
        };
        Panels[BotControls[4]].OnAfterClose = () => {
            SetSprite(BotControls[4], "btn_tab_off", "Background");
            BotControls[4].GetComponentInChildren<UILabel>().color = new Color(0.99f, 0.43f, 0f, 1f);
        };

        // Opening the first top panel activates its first child, and closing it deactivates that
        // child again.
        Panels[TopControls[0]].OnAfterOpen = () => {
            TopPanels[0].transform.GetChild(0).gameObject.SetActive(true);
        };
        Panels[TopControls[0]].OnAfterClose = () => {
            TopPanels[0].transform.GetChild(0).gameObject.SetActive(false);
        };
    }
    #endregion

}
