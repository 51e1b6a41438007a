/*
 * Moves one panel and its control button between closed and open positions using TweenPosition
 * components. The constructor stores both objects and the side, marks the panel closed and calls
 * Init. Init places the control and sets both tweens' start and end points from the panel's size
 * and side. OpenClose flips isOpen, plays both tweens forward or back and hooks OnAfterOpen or
 * OnAfterClose to the end of the panel tween; Show and Hide both build on it.
 */
using UnityEngine;

public class SlidePanel : IPanel {

    public GameObject this_Panel;
    public GameObject Controller;

    /// <summary>
    /// Flipped before each tween starts, so it reports the target state while a tween is still
    /// running.
    /// </summary>
    public bool isOpen;

    public Sides Side;
    public enum Sides
    {
        Left,
        Right,
        Top,
        Bot
    }

    public delegate void Func();
    /// <summary>
    /// A callback must be set before OpenClose is called to run for that move. The handler reads
    /// the field when the tween finishes, so if the callback is replaced before then, the
    /// replacement is the one called.
    /// </summary>
    public Func OnAfterOpen;
    public Func OnAfterClose;

    public SlidePanel(GameObject _panel, GameObject _controller, Sides _side)
    {
        this_Panel = _panel;
        Controller = _controller;
        Side = _side;
        isOpen = false;
        Init();
    }

    public void OpenClose()
    {
        isOpen = !isOpen;
        if (isOpen) {
            this_Panel.GetComponent<TweenPosition>().PlayForward();
            Controller.GetComponent<TweenPosition>().PlayForward();
            // Clearing onFinished first drops the previous move's handler, so a close never fires
            // OnAfterOpen and handlers do not pile up.
            this_Panel.GetComponent<TweenPosition>().onFinished.Clear();
            if (OnAfterOpen != null) {
                EventDelegate.Add(this_Panel.GetComponent<TweenPosition>().onFinished, () => {
                    OnAfterOpen();
                });
            }
        } else {
            this_Panel.GetComponent<TweenPosition>().PlayReverse();
            Controller.GetComponent<TweenPosition>().PlayReverse();
            this_Panel.GetComponent<TweenPosition>().onFinished.Clear();
            if (OnAfterClose != null) {
                EventDelegate.Add(this_Panel.GetComponent<TweenPosition>().onFinished, () => {
                    OnAfterClose();
                });
            }
        }
    }

    public void Init()
    {
        int _add_y = 0;
        switch (Side) {
            case Sides.Left:
                {
                    // Puts the control against the panel's right edge. With panel x -500, panel
                    // width 300 and control width 40, the control sits at -500 + 150 + 20 = -330.
                    // Both tweens then move right by the panel width, taking the control to -30
                    // and the panel to -200; the halves use integer division.
                    Controller.transform.localPosition = new Vector3(
                        this_Panel.transform.localPosition.x + this_Panel.GetComponent<UIWidget>().width / 2 + Controller.GetComponent<UIWidget>().width / 2,
                        Controller.transform.localPosition.y,
                        Controller.transform.localPosition.z);

                    Controller.GetComponent<TweenPosition>().from = Controller.transform.localPosition;
                    Controller.GetComponent<TweenPosition>().to.x = Controller.transform.localPosition.x + this_Panel.GetComponent<UIWidget>().width;
                    Controller.GetComponent<TweenPosition>().to.y = Controller.transform.localPosition.y;

                    this_Panel.GetComponent<TweenPosition>().from = this_Panel.transform.localPosition;
                    this_Panel.GetComponent<TweenPosition>().to.x = this_Panel.transform.localPosition.x + this_Panel.GetComponent<UIWidget>().width;
                    this_Panel.GetComponent<TweenPosition>().to.y = this_Panel.transform.localPosition.y;
                }; break;
            case Sides.Right:
                {
                    // Mirror of Left: the control sits against the panel's left edge and both
                    // tweens move left by the panel width.
                    Controller.transform.localPosition = new Vector3(
                        this_Panel.transform.localPosition.x - this_Panel.GetComponent<UIWidget>().width / 2 - Controller.GetComponent<UIWidget>().width / 2,
                        Controller.transform.localPosition.y,
                        Controller.transform.localPosition.z);
                    
                    Controller.GetComponent<TweenPosition>().from = Controller.transform.localPosition;
                    Controller.GetComponent<TweenPosition>().to.x = Controller.transform.localPosition.x - this_Panel.GetComponent<UIWidget>().width;
                    Controller.GetComponent<TweenPosition>().to.y = Controller.transform.localPosition.y;
                    
                    this_Panel.GetComponent<TweenPosition>().from = this_Panel.transform.localPosition;
                    this_Panel.GetComponent<TweenPosition>().to.x = this_Panel.transform.localPosition.x - this_Panel.GetComponent<UIWidget>().width;
                    this_Panel.GetComponent<TweenPosition>().to.y = this_Panel.transform.localPosition.y;
                }; break;
            case Sides.Top:
                {
                    // Only x is set on the control's target, so its end y keeps whatever value the
                    // tween already had. The panel slides down by its height plus a quarter of the
                    // "background_main" sprite height.
                    Controller.GetComponent<TweenPosition>().from = Controller.transform.localPosition;
                    Controller.GetComponent<TweenPosition>().to.x = Controller.transform.localPosition.x;

                    this_Panel.GetComponent<TweenPosition>().from = this_Panel.transform.localPosition;
                    this_Panel.GetComponent<TweenPosition>().to.x = this_Panel.transform.localPosition.x;
                    // GameObject.Find only finds active objects, so the named objects must be
                    // active when the SlidePanel is built.
                    this_Panel.GetComponent<TweenPosition>().to.y = this_Panel.transform.localPosition.y -
                                                                    this_Panel.GetComponent<UIWidget>().height -
                                                                    GameObject.Find("background_main").GetComponent<UISprite>().height / 4f;
                }; break;
            case Sides.Bot:
                {
                    // The control's end point equals its start, so only the panel moves. It goes
                    // up by the "Banner" height, its own height and a quarter of the
                    // "Panel_footer" height, using integer division.
                    Controller.GetComponent<TweenPosition>().from = Controller.transform.localPosition;
                    Controller.GetComponent<TweenPosition>().to = Controller.transform.localPosition;
                    // A panel named "ContainerBotSynth1" rises a further fifth of its height in
                    // integer maths, so a height of 500 adds 100.
                    if (this_Panel.name == "ContainerBotSynth1") {
                        _add_y = this_Panel.GetComponent<UIWidget>().height * 2 / 10;
                    }

                    this_Panel.GetComponent<TweenPosition>().from = this_Panel.transform.localPosition;
                    this_Panel.GetComponent<TweenPosition>().to.x = this_Panel.transform.localPosition.x;
                    this_Panel.GetComponent<TweenPosition>().to.y = this_Panel.transform.localPosition.y +
                                                                    GameObject.Find("Banner").GetComponent<UIWidget>().height +
                                                                    this_Panel.GetComponent<UIWidget>().height +
                                                                    GameObject.Find("Panel_footer").GetComponent<UISprite>().height / 4 +
                                                                    _add_y;
                }; break;
        }
    }

    public void Show()
    {
        // Forces isOpen to false so OpenClose always opens and plays the forward tweens, even when
        // the panel is already open.
        isOpen = false;
        OpenClose();
    }

    public void Hide()
    {
        // Only an open panel is toggled, so hiding a closed panel does nothing.
        if (isOpen) {
            OpenClose();
        }
    }
}
