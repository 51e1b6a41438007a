/*
 * Lays out the whole scene in code: objects are created by Obj, given components through Add and
 * the Sprite, Button, Slider, Player and Panels helpers, and linked by setting script fields. Wire
 * fills a Core's buttons and functions lists in pairs, which Core._init later reads index by index
 * to associate each object with a function name. Child order follows call order, so the index
 * paths used by Program.Find depend on the order of the statements below.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene that Unity would load, built in code: the objects of every script, named and laid out as
/// the scripts look them up, with their inspector values.
/// </summary>
public static class Scene
{
    public static void Build()
    {
        Engine.NewScene();
        // Every sprite name given to Sprite or Button below is in this list; UIAtlas.GetSprite
        // returns null for any name it lacks.
        UIAtlas atlas = Atlas("Atlas", "rec_on", "rec_off", "b_round_rec0", "btn_list_on_l", "btn_list_off_l",
            "btn_list_on", "btn_list_off", "btn_volume_on_l", "btn_volume_off_l", "btn_volume_on", "btn_volume_off",
            "btn_fx_on", "btn_fx_off", "btn_fx_on_l", "btn_fx_off_l", "btn_tab_on", "btn_tab_off", "b_square_options0",
            "b_square_options1", "piano_white0_android", "piano_black0_android", "b_pad0", "adjustor0", "promo_on", "promo_off", "row");
        UIAtlas newAtlas = Atlas("NewAtlas", "key-white_off", "key-white_on", "key-black_off", "key-black_on", "pad_off", "pad_on", "slider-pads");
        Sprite(Obj("background_main"), "row", atlas).height = 640;
        Add<UIWidget>(Obj("Banner")).height = 100;
        Sprite(Obj("Panel_footer"), "row", atlas).height = 80;

        // Mixer: the volume sliders (setsize), the two players, the tilt switch and the crossfader at child 4.
        GameObject mixer = Obj("Mixer");
        // Call order fixes Mixer's children: Sliders 0, PlayerLeft 1, PlayerRight 2, Tilt 3,
        // CrossFader 4, so Mixer/4 reaches the crossfader.
        GameObject sliders = Obj("Sliders", mixer);
        Add<setsize>(sliders);
        GameObject left = Player("PlayerLeft", mixer, 1);
        GameObject right = Player("PlayerRight", mixer, 2);
        GameObject tilt = Button("Tilt", mixer, "row", atlas);
        GameObject fader = Slider<UIScrollBar>("CrossFader", mixer);
        // UISlider starts at 1, so this runs onChange, which is still empty here.
        fader.GetComponent<UIScrollBar>().value = 0.5f;
        GameObject leftVol = Slider<UISlider>("left_vol", sliders);
        Add<PitchControl>(leftVol).player = left;
        GameObject rightVol = Slider<UISlider>("right_vol", sliders);
        Add<PitchControl>(rightVol).player = right;
        Core_CrossFader crossFader = Add<Core_CrossFader>(fader);
        crossFader.left_vol = leftVol;
        crossFader.right_vol = rightVol;
        Wire(crossFader, fader, "fader", left, "PlayerLeft", right, "PlayerRight");
        Core_Gyroscope gyroscope = Add<Core_Gyroscope>(tilt);
        gyroscope.CrossFader = fader;
        Wire(gyroscope, tilt, "Enable");

        // Folder browser of the left deck, with its row prefab.
        GameObject browser = Obj("Browser");
        GameObject opener = Button("FillFolder", browser, "row", atlas);
        GameObject scroll = Obj("ScrollView", browser);
        Add<UIPanel>(scroll).width = 400f;
        Add<UIScrollView>(scroll);
        GameObject grid = Obj("Grid", scroll);
        Add<UIGrid>(grid);
        // Row is a root object; all its parts are added before Engine.Prefab, and Core_Folders
        // receives it through Wire as "prefab".
        GameObject row = Button("Row", null, "row", atlas);
        Add<UIWidget>(row);
        Add<UIDragScrollView>(row);
        Add<UILabel>(Obj("path", row));
        Engine.Prefab(row);
        Core_Folders folders = Add<Core_Folders>(browser);
        // Core_myplayer answers "EnableFillPlaylist" by sending "EnableFillFolders" to the
        // sender's number, so a sender passing 10 as from is answered here.
        folders.number = 10;
        folders.NofPlayer = 1;
        Wire(folders, opener, "FillFolder", grid, "grid", row, "prefab", scroll, "ScrollView", left, "playlist");

        // Drum pads: an adjustor at child 0, the pad "Button" with its hotkey "Label" at child 1.
        GameObject pads = Obj("Pads");
        Add<smenaknopok>(pads)._atlas = newAtlas;
        GameObject[] padList = new GameObject[4];
        // Each Pad has Adjustor at child 0 and Button at child 1, so Pads/2/1 is the third pad's
        // button and Pads/2/1/0 its hotkey label "3".
        for (int i = 0; i < padList.Length; i++) {
            padList[i] = Obj("Pad" + i, pads);
            GameObject knob = Obj("Adjustor", padList[i]);
            Sprite(knob, "adjustor0", atlas);
            Add<UIKnob>(knob);
            GameObject pad = Obj("Button", padList[i]);
            Sprite(pad, "b_pad0", atlas);
            Add<UIButton>(pad);
            // 22050 frames at 44100 Hz on one channel: half a second.
            Add<AudioSource>(pad).clip = AudioClip.Create("pad" + i, 22050, 1, 44100, false);
            Add<Play_Pads>(pad);
            Add<UILabel>(Obj("Label", pad)).text = (i + 1).ToString();
        }
        GameObject hotKeys = Button("HotKeys", null, "row", atlas);
        Core_HotKey hotKey = Add<Core_HotKey>(hotKeys);
        hotKey.Pads = padList;
        Wire(hotKey, hotKeys, "switcher");

        // Piano: three houses of 12 keys named "0".."35", the preset label and list.
        GameObject piano = Obj("Piano");
        Add<AudioSource>(piano);
        GameObject[] houses = new GameObject[3];
        for (int h = 0; h < houses.Length; h++) {
            houses[h] = Obj("House" + h, piano);
            Add<smenaklavish>(houses[h])._atlas = newAtlas;
            for (int k = 0; k < 12; k++) {
                GameObject key = Obj((h * 12 + k).ToString(), houses[h]);
                // Positions 1, 3, 6, 8 and 10 of each 12 get the black sprite; key "13" (house 1,
                // position 1) is black and "12" is white.
                Sprite(key, "010100101010"[k] == '1' ? "piano_black0_android" : "piano_white0_android", atlas);
                Add<UIButton>(key);
            }
        }
        Core_Synth synth = Add<Core_Synth>(piano);
        synth.KeyHouse = houses;
        synth.presetLabel = Add<UILabel>(Obj("PresetLabel", piano));
        synth.presetLabel.text = "2";
        GameObject presets = Obj("PresetScroll", piano);
        synth._ScrollView = Add<UIScrollView>(presets);
        synth._Grid = Add<UIGrid>(Obj("PresetGrid", presets));

        // The audio output: effects first, then the recorder, so a recording carries the effects.
        GameObject output = Obj("Output");
        EffectRack rack = Add<EffectRack>(output);
        rack.del_delay = 0.25f;
        rack.eq_0 = rack.eq_1 = rack.eq_2 = rack.eq_3 = rack.eq_4 = rack.eq_5 = rack.eq_6 = rack.eq_7 = 0.5f;
        Core_RecToWAW recorder = Add<Core_RecToWAW>(output);
        // Both buttons are roots; Wire below gives them "start" and "stop" on the recorder.
        GameObject recButton = Button("RecButton", null, "b_round_rec0", atlas);
        GameObject stopButton = Button("StopButton", null, "row", atlas);
        recorder.PathWidget = Obj("PathWidget");
        Add<UIWidget>(recorder.PathWidget).height = 40;
        // PathVisual gets its sprite, Label and destroyPathVisual before Engine.Prefab, as Row
        // does.
        recorder.PrefabPathVisual = Obj("PathVisual");
        Sprite(recorder.PrefabPathVisual, "row", atlas);
        Add<UILabel>(Obj("Label", recorder.PrefabPathVisual));
        Add<destroyPathVisual>(recorder.PrefabPathVisual);
        Engine.Prefab(recorder.PrefabPathVisual);
        Wire(recorder, recButton, "start", stopButton, "stop");

        // Sliding panels and their controls.
        GameObject panels = Obj("Panels");
        Core_Panels panel = Add<Core_Panels>(panels);
        panel.number = 20;
        // Each call makes count panel-control pairs at the same offset and hands the control array
        // through out straight into the Core_Panels field.
        panel.LeftPanels = Panels(panels, "Left", 3, new Vector3(-600f, 0f, 0f), atlas, out panel.LeftControls);
        panel.RightPanels = Panels(panels, "Right", 3, new Vector3(600f, 0f, 0f), atlas, out panel.RightControls);
        panel.TopPanels = Panels(panels, "Top", 1, new Vector3(0f, 500f, 0f), atlas, out panel.TopControls);
        panel.BotPanels = Panels(panels, "Bot", 5, new Vector3(0f, -500f, 0f), atlas, out panel.BotControls);
        // An inactive child: Program.Touch sends nothing to it or to anything below it.
        Obj("TopContent", panel.TopPanels[0]).SetActive(false);
        panel.LeftAdd = Obj("LeftAdd", panels);
        panel.RightAdd = Obj("RightAdd", panels);
        panel.Preset = Obj("Preset", panels);
        // Core numbers set here: players 1 and 2, folders 10, panels 20, KeyEscape 30; every Core
        // left unset shares address 0.
        Add<Core_KeyEscape>(Obj("KeyEscape")).number = 30;

        GameObject promo = Obj("PromoPanel");
        Add<UIWidget>(promo).height = 300;
        Add<TweenPosition>(promo);
        // Placed at y 100; the tween's from and to stay at their zero defaults.
        promo.transform.localPosition = new Vector3(0f, 100f, 0f);
        GameObject cross = Obj("CrossProm");
        // Starts on promo_off, the same name given as spriteOff.
        Sprite(Obj("Background", cross), "promo_off", atlas);
        CrossProm crossProm = Add<CrossProm>(cross);
        crossProm.Panel = promo;
        crossProm.spriteOn = "promo_on";
        crossProm.spriteOff = "promo_off";

        Add<changescene>(Obj("ChangeScene")).N = 1;
    }

    /// <summary>
    /// A null parent leaves a root object; with a parent, the new object is appended as its last
    /// child.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    static T Add<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

    static UISprite Sprite(GameObject go, string spriteName, UIAtlas atlas)
    {
        UISprite sprite = Add<UISprite>(go);
        sprite.spriteName = spriteName;
        sprite.atlas = atlas;
        return sprite;
    }

    /// <summary>
    /// Engine.Prefab is called on the atlas object before its UIAtlas is added, the opposite order
    /// from Row and PathVisual.
    /// </summary>
    static UIAtlas Atlas(string name, params string[] sprites)
    {
        GameObject go = Obj(name);
        Engine.Prefab(go);
        UIAtlas atlas = Add<UIAtlas>(go);
        atlas.sprites.AddRange(sprites);
        return atlas;
    }

    // A button with its "Background" sprite and a "Label".
    static GameObject Button(string name, GameObject parent, string spriteName, UIAtlas atlas)
    {
        // Children: Background at 0, Label at 1, so Mixer/3/1 is the Tilt button's label.
        GameObject go = Obj(name, parent);
        Add<UIButton>(go);
        Sprite(Obj("Background", go), spriteName, atlas);
        Add<UILabel>(Obj("Label", go));
        return go;
    }

    /// <summary>
    /// number becomes the player's Core address: 1 for PlayerLeft, 2 for PlayerRight.
    /// </summary>
    static GameObject Player(string name, GameObject parent, int number)
    {
        GameObject go = Obj(name, parent);
        Add<AudioSource>(go);
        Add<Core_myplayer>(go).number = number;
        return go;
    }

    // A slider with its handle sprite at child 2.
    static GameObject Slider<T>(string name, GameObject parent) where T : UISlider, new()
    {
        // Children: Background 0, Foreground 1, Thumb 2; only Thumb gets a sprite, 40 wide.
        GameObject go = Obj(name, parent);
        Add<T>(go);
        Obj("Background", go);
        Obj("Foreground", go);
        Add<UISprite>(Obj("Thumb", go)).width = 40;
        return go;
    }

    /// <summary>
    /// For side Left and count 3 this makes LeftPanel0, LeftControl0, LeftPanel1 and so on as
    /// alternating children of parent, each panel 200 wide and each control 40, both with 0.25 s
    /// tweens.
    /// </summary>
    static GameObject[] Panels(GameObject parent, string side, int count, Vector3 position, UIAtlas atlas, out GameObject[] controls)
    {
        GameObject[] panels = new GameObject[count];
        controls = new GameObject[count];
        for (int i = 0; i < count; i++) {
            panels[i] = Obj(side + "Panel" + i, parent);
            panels[i].transform.localPosition = position;
            Add<UIWidget>(panels[i]).width = 200;
            Add<TweenPosition>(panels[i]).duration = 0.25f;
            controls[i] = Button(side + "Control" + i, parent, "row", atlas);
            controls[i].transform.localPosition = position;
            Add<UIWidget>(controls[i]).width = 40;
            Add<TweenPosition>(controls[i]).duration = 0.25f;
        }
        return panels;
    }

    /// <summary>
    /// Even entries must be GameObjects and odd ones function names; an odd count throws at pairs[i
    /// + 1], a wrong type at its cast.
    /// </summary>
    static void Wire(Core core, params object[] pairs)
    {
        for (int i = 0; i < pairs.Length; i += 2) {
            core.buttons.Add((GameObject)pairs[i]);
            core.functions.Add((string)pairs[i + 1]);
        }
    }
}
