/*
 * Gives each derived script a table of object-to-function-name pairs: Awake hands buttons and
 * functions to _init, which associates each pair, registers the Core in a static list, then calls
 * _Start for each object. Associate hooks the object's UIEventListener so touches reach the
 * virtual _On* handlers, where subclasses switch on GetFunc. _SendMessege reaches live Cores by
 * number, and OnDestroy undoes both registration and hooks.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the Core_* scripts: associates the scene's objects with function names, relays their
/// NGUI events to the virtual handlers and passes messages between Cores by number.
/// </summary>
public class Core : MonoBehaviour {

    /// <summary>
    /// Parallel lists: _init reads functions[i] for buttons[i], so functions needs at least as many
    /// entries.
    /// </summary>
    public List<GameObject> buttons = new List<GameObject>();
    public List<string> functions = new List<string>();

    /// <summary>
    /// This Core's address for _SendMessege.
    /// </summary>
    public int number;

    /// <summary>
    /// Static, so every Core of every type shares one registry.
    /// </summary>
    static List<Core> cores = new List<Core>();

    List<Conteiner> items = new List<Conteiner>();

    UIGrid grid;

    protected void Awake()
    {
        _init(buttons, functions);
    }

    protected void _init(List<GameObject> _buttons, List<string> _functions)
    {
        // All pairs are associated and the Core registered before any _Start runs, so _Start can
        // use GetFunc for every object.
        for (int i = 0; i < _buttons.Count; i++) {
            Associate(_buttons[i], _functions[i]);
        }
        if (!cores.Contains(this)) {
            cores.Add(this);
        }
        for (int i = 0; i < _buttons.Count; i++) {
            _Start(_buttons[i]);
        }
    }

    public void Associate(GameObject obj, string func)
    {
        // A repeated object only gets its new function name; it isn't subscribed twice, so its
        // handlers still fire once per touch.
        if (Item(obj) != null) {
            SetFunc(obj, func);
            return;
        }
        items.Add(new Conteiner { GO = obj, func = func });
        UIEventListener listener = UIEventListener.Get(obj);
        listener.onClick += _OnClick;
        listener.onDoubleClick += _OnDoubleClick;
        listener.onPress += _OnPress;
        listener.onDragOver += _OnDragOver;
    }

    protected void DeAssociate(GameObject obj)
    {
        items.Remove(Item(obj));
        UIEventListener listener = UIEventListener.Get(obj);
        listener.onClick -= _OnClick;
        listener.onDoubleClick -= _OnDoubleClick;
        listener.onPress -= _OnPress;
        listener.onDragOver -= _OnDragOver;
    }

    Conteiner Item(GameObject obj)
    {
        return items.Find(item => item.GO == obj);
    }

    protected void SetFunc(GameObject obj, string func)
    {
        // Throws NullReferenceException for an object never associated, since Item returns null.
        Item(obj).func = func;
    }

    protected string GetFunc(GameObject obj)
    {
        Conteiner item = Item(obj);
        // An unassociated object gives "" instead of throwing.
        return item == null ? "" : item.func;
    }

    protected List<Conteiner> GetObjByFunc(string func)
    {
        return items.FindAll(item => item.func == func);
    }

    public virtual void _Start(GameObject obj) { }
    public virtual void _OnClick(GameObject obj) { }
    public virtual void _OnDoubleClick(GameObject obj) { }
    public virtual void _OnPress(GameObject obj, bool ispressed) { }
    public virtual void _OnDragOver(GameObject obj) { }
    public virtual void _ReciveMessage(string func, int from) { }

    /// <summary>
    /// Calls _ReciveMessage(func, from) on every live Core whose number is to.
    /// </summary>
    protected void _SendMessege(string func, int from, int to)
    {
        // A snapshot, so a handler may create or destroy Cores meanwhile; every Core with that
        // number is called.
        foreach (Core core in cores.ToArray()) {
            if (core.number == to) {
                core._ReciveMessage(func, from);
            }
        }
    }

    /// <summary>
    /// The message that the Escape key sends back to this Core; empty sends nothing.
    /// </summary>
    protected void SetEscapeMessege(string msg)
    {
        // ForKeyEscape is static, so only the latest call's message and Core count.
        ForKeyEscape.CurrentMessege = msg;
        ForKeyEscape.toCore = number;
    }

    protected void SetSprite(GameObject obj, string spriteName, string child)
    {
        obj.transform.FindChild(child).GetComponent<UISprite>().spriteName = spriteName;
    }

    protected void Add_ScrollView(GameObject scrollView, GameObject grid)
    {
        Add_ScrollView(scrollView.GetComponent<UIScrollView>(), grid.GetComponent<UIGrid>());
    }

    protected void Add_ScrollView(UIScrollView scrollView, UIGrid grid)
    {
        this.grid = grid;
    }

    protected void RepositionScrollView()
    {
        // grid is null until Add_ScrollView has run.
        grid.Reposition();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !string.IsNullOrEmpty(ForKeyEscape.CurrentMessege)) {
            _SendMessege(ForKeyEscape.CurrentMessege, number, ForKeyEscape.toCore);
        }
    }

    void OnDestroy()
    {
        cores.Remove(this);
        // ToArray because DeAssociate removes from items during the loop.
        foreach (Conteiner item in items.ToArray()) {
            DeAssociate(item.GO);
        }
    }
}
