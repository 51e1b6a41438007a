/*
 * Plays piano sample clips from on-screen keys. Awake adds twelve child keys from each KeyHouse
 * object to the button list, tags them "key" and loads preset 2. Pressing a key, or dragging onto
 * one, plays the clip whose index is parsed from the key's GameObject name. The isfirst flag links
 * each press to the drag-over event that follows it.
 */
using UnityEngine;


public class Core_Synth : Core {

    public GameObject[] KeyHouse;

    public UILabel presetLabel;
    public UIScrollView _ScrollView;
    public UIGrid _Grid;

    /// <summary>
    /// One clip per entry in notes: three octaves, c2 to b4, so a key name must parse to 0..35.
    /// </summary>
    AudioClip[] NotesPreset = new AudioClip[36];
    string[] notes = { "c2", "c2#", "d2", "d2#", "e2", "f2", "f2#", "g2", "g2#", "a2", "a2#", "b2",
                       "c3", "c3#", "d3", "d3#", "e3", "f3", "f3#", "g3", "g3#", "a3", "a3#", "b3",
                       "c4", "c4#", "d4", "d4#", "e4", "f4", "f4#", "g4", "g4#", "a4", "a4#", "b4" };

    // Частота дискретизации
    private int pintOutputRate;
    // Размер буфера
    private int BufferSize;
    // Количество буферов
    private int BufferNum;

    private int preset;

    private const int CountOfPreset = 5;

    /// <summary>
    /// Set on press, so the first drag-over after a press only clears the flag and plays nothing.
    /// </summary>
    bool isfirst;

    void Awake() {
        _init(buttons, functions);
        FromHouseToList(KeyHouse);

        pintOutputRate = 44100;

        AudioSettings.outputSampleRate = pintOutputRate;


        foreach (GameObject btn in buttons) {

            Associate(btn, "key");
        }
        preset = 2;
        LoadPreset(preset);

        Add_ScrollView(_ScrollView, _Grid);
        RepositionScrollView();
    }

    // Use this for initialization
    void Start() {
        AudioSettings.GetDSPBufferSize(out BufferSize, out BufferNum);
    }

    // Обработчик событий нажатия на кнопки
    public override void _OnClick(GameObject obj) {
        switch (GetFunc(obj)) {
        }
    }

    public override void _OnPress(GameObject obj, bool ispressed) {
        switch (GetFunc(obj)) {
            case "key":
                if (ispressed) {
                    PlayNote(int.Parse(obj.name));
                    isfirst = true;
                }
                break;
        }
    }

    public override void _OnDragOver(GameObject obj) {
        switch (GetFunc(obj)) {
            case "key":
                if (isfirst) {
                    isfirst = false;
                } else {
                    PlayNote(int.Parse(obj.name));
                }
                break;
        }
    }

    void ChangePreset() {
        // Cycles 2→3→4→5, then wraps back to 2.
        if (preset < CountOfPreset)
            preset++;
        else preset = 2;
        presetLabel.text = preset.ToString();
        LoadPreset(preset);
    }

    void LoadPreset(int N) {
        // The resource folder is one above the preset, so preset 2 loads "piano/3/c2" and the rest
        // of that folder.
        N++;
            for (int i = 0; i < notes.Length; i++) {

                NotesPreset[i] = Resources.Load("piano/" + N + "/" + notes[i], typeof(AudioClip)) as AudioClip;

            }
    }

    void PlayNote(int index) {
        audio.PlayOneShot(NotesPreset[index]);
    }

    void FromHouseToList(GameObject[] _House) {

        for (int i = 0; i < _House.Length; i++) {
            // Each house must have at least twelve children; only the first twelve become keys.
            for (int j = 0; j < 12; j++) {
                buttons.Add(_House[i].transform.GetChild(j).gameObject);
            }
        }
    }

    // Обработчик системных событий при обработке звуковых сэмплов
    void OnAudioFilterRead(float[] data, int channels) {

    }

    void Update() {

    }

}
