/*
 * Browses the device's file system in a scroll view and loads chosen mp3 or wav files into a
 * player's playlist. The "FillFolder" button is remembered in _Start. Clicking it opens the
 * listing at the top of the path that holds the application data, and the button is then unlinked
 * until another Core sends "EnableFillFolders". DirLoad rebuilds the grid with a "<<" row, one row
 * per folder and one green row per audio file, each linked to a function name. Clicks on those
 * rows either call DirLoad again or start loading the file through a short delayed coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Core_Folders : Core {

    /// <summary>
    /// Button that opened the browser; it is linked again on "EnableFillFolders" and receives
    /// "OnClick" after each file has been added.
    /// </summary>
    GameObject FoldersOpener;

    public int NofPlayer;

    public override void _Start(GameObject obj)
    {
        switch (GetFunc(obj)) {
            case "FillFolder":
                {
                    FoldersOpener = obj;
                }; break;
        }
    }

    public override void _OnClick(GameObject obj)
    {
        switch (GetFunc(obj)) {
            case "FillFolder":
                {
                    // The listing starts at the top folder found by SearchRootPath. The opener is
                    // unlinked so it cannot be pressed again until it is re-enabled, and
                    // "EnableFillPlaylist" is sent with this Core's number and NofPlayer.
                    DirLoad(SearchRootPath());
                    DeAssociate(obj);

                    // костыль
                    _SendMessege("EnableFillPlaylist", number, NofPlayer);
                }; break;
            case "back":
                {
                    // The "<<" row and the folder rows both keep their target path in a child
                    // label named "path".
                    DirLoad(obj.transform.FindChild("path").GetComponent<UILabel>().text);
                }; break;
            case "folder":
                {
                    DirLoad(obj.transform.FindChild("path").GetComponent<UILabel>().text);
                }; break;
            case "file":
                {

                    // The button stays disabled while loading. LoadAudioFile enables it again only
                    // after a successful load, so a file that fails to load leaves its row
                    // disabled.
                    obj.GetComponent<UIButton>().isEnabled = false;
                    StartCoroutine(DoLoadAudioFile(0.2f, obj.transform.FindChild("path").GetComponent<UILabel>().text, obj));
                }; break;
        }
    }

    public override void _ReciveMessage(string func, int from)
    {
        // Only messages from senders numbered 1 or 2 are handled.
        if (from == 1 || from == 2) {
            switch (func) {
                case "EnableFillFolders":
                    {
                        Associate(FoldersOpener, "FillFolder");
                    }; break;
            }
        }
    }

    /// <summary>
    /// Destroy takes effect after the current frame, so childCount does not shrink while this loop
    /// runs and every child is visited.
    /// </summary>
    void ClearScrollView()
    {
        // очистить скроллвью
        for (int i = 0; i < GetObjByFunc("grid")[0].GO.transform.childCount; i++) {
            Destroy(GetObjByFunc("grid")[0].GO.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// If listing a folder throws UnauthorizedAccessException, its parent is listed instead,
    /// recursively, until a readable folder or the top is reached; each recursive call clears the
    /// grid again first.
    /// </summary>
    void DirLoad(string scr_path)
    {
        // очистить скроллвью
        ClearScrollView();

        // для <<
        string back_folder = UpFolder(scr_path);

        // добавить кнопку для "вверх"
        if (back_folder != scr_path & scr_path != SearchRootPath()) {
            // The "<<" row is added only below the top folder, and its path label holds the parent
            // returned by UpFolder. Row width follows the scroll view panel, and the drag target
            // is set so dragging the row scrolls the list.
            GameObject _go_0 = GameObject.Instantiate(GetObjByFunc("prefab")[0].GO) as GameObject;
            _go_0.gameObject.transform.parent = GetObjByFunc("grid")[0].GO.transform;
            _go_0.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            _go_0.GetComponent<UIWidget>().width = (int)GetObjByFunc("ScrollView")[0].GO.GetComponent<UIPanel>().width;
            _go_0.transform.FindChild("Label").GetComponent<UILabel>().text = "<<";
            _go_0.transform.FindChild("path").GetComponent<UILabel>().text = back_folder;
            _go_0.GetComponent<UIDragScrollView>().scrollView = GetObjByFunc("ScrollView")[0].GO.GetComponent<UIScrollView>();

            Associate(_go_0, "back");
        }

        // Папки
        try {
            // Folders are listed before files, and each row shows only the last path segment
            // returned by FolderName.
            string[] getFolders = System.IO.Directory.GetDirectories(scr_path);
            if (getFolders.Length > 0) {
                for (int i = 0; i < getFolders.Length; i++) {
                    GameObject _go_0 = GameObject.Instantiate(GetObjByFunc("prefab")[0].GO) as GameObject;
                    _go_0.gameObject.transform.parent = GetObjByFunc("grid")[0].GO.transform;
                    _go_0.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    _go_0.GetComponent<UIWidget>().width = (int)GetObjByFunc("ScrollView")[0].GO.GetComponent<UIPanel>().width;
                    _go_0.transform.FindChild("Label").GetComponent<UILabel>().text = FolderName(getFolders[i]);
                    _go_0.transform.FindChild("path").GetComponent<UILabel>().text = getFolders[i];
                    _go_0.GetComponent<UIDragScrollView>().scrollView = GetObjByFunc("ScrollView")[0].GO.GetComponent<UIScrollView>();

                    Associate(_go_0, "folder");
                }
            }

            // Файлы
            string[] getFiles = System.IO.Directory.GetFiles(scr_path);
            if (getFiles.Length > 0) {
                for (int i = 0; i < getFiles.Length; i++) {

                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(getFiles[i]);
                    bool tooLarge = false;

                    // Files larger than 38,000,000 bytes are not listed.
                    if (fileInfo.Length > 38000000) {
                        tooLarge = true;
                    }

                    // Only names whose last three characters are exactly "mp3" or "wav" are shown.
                    // The match is case-sensitive, so "song.MP3" is left out.
                    if (GetPostfixByPath(getFiles[i]) == "mp3" || GetPostfixByPath(getFiles[i]) == "wav") {
                        if (tooLarge == false) {
                            GameObject _go_0 = GameObject.Instantiate(GetObjByFunc("prefab")[0].GO) as GameObject;
                            _go_0.gameObject.transform.parent = GetObjByFunc("grid")[0].GO.transform;
                            _go_0.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                            _go_0.GetComponent<UIWidget>().width = (int)GetObjByFunc("ScrollView")[0].GO.GetComponent<UIPanel>().width;
                            _go_0.transform.FindChild("Label").GetComponent<UILabel>().text = FolderName(getFiles[i], false);
                            _go_0.transform.FindChild("path").GetComponent<UILabel>().text = getFiles[i];
                            _go_0.transform.FindChild("Background").GetComponent<UISprite>().color = new Color32(0, 200, 0, 255);
                            _go_0.GetComponent<UIButton>().defaultColor = new Color32(0, 200, 0, 255);
                            _go_0.GetComponent<UIButton>().hover = new Color32(0, 200, 0, 255);
                            _go_0.GetComponent<UIDragScrollView>().scrollView = GetObjByFunc("ScrollView")[0].GO.GetComponent<UIScrollView>();

                            Associate(_go_0, "file");
                        }
                    }
                }
            }

            // Reached only when both the folder and the file listings succeeded.
            RepositionScrollView();

        } catch (UnauthorizedAccessException) {
            // At the top there is no folder left to try.
            if (back_folder != scr_path) {
                DirLoad(back_folder);
            }
        }
    }

    /// <summary>
    /// Returns the parent path with its trailing separator and ignores a separator at the very end
    /// of the input. Both "C:/Music/Rock/" and "C:/Music/Rock" give "C:/Music/". A path with no
    /// separator before its last character, such as "C:/" or "/", comes back unchanged, and callers
    /// use that to detect the top.
    /// </summary>
    string UpFolder(string str_input)
    {
        string buffer_1 = string.Empty;
        string buffer_2 = string.Empty;
        int separatorsToFind = 1;

        for (int i = 0; i < str_input.Length - 1; i++) {
            buffer_2 += str_input[i];

            if (str_input[i] == '/' || str_input[i] == '\\') {
                separatorsToFind--;
                buffer_1 += buffer_2;
                buffer_2 = string.Empty;
            }
        }

        if (separatorsToFind > 0) {
            return str_input;
        }

        return buffer_1;
    }
    /// <summary>
    /// Climbs from Application.dataPath with UpFolder until the result stops changing, e.g.
    /// "/a/b/Data" gives "/a/b/", then "/a/", then "/".
    /// </summary>
    string SearchRootPath()
    {
        string _path = Application.dataPath;

        while (_path != UpFolder(_path)) {
            try {
                _path = UpFolder(_path);
            } catch (System.UnauthorizedAccessException) {
                break;
            }
        }

        return _path;
    }
    /// <summary>
    /// Returns the text after the last '/' or '\\', e.g. "C:/Music/song.mp3" gives "song.mp3". A
    /// path ending in a separator gives an empty string.
    /// </summary>
    string FolderName(string Path, bool isFolder = true)
    {
        string Result = string.Empty;
        for (int k = 0; k < Path.Length; k++) {
            Result += Path[k];
            if (Path[k] == '/' || Path[k] == '\\') {
                Result = string.Empty;
            }
        }

        return Result;
    }
    /// <summary>
    /// Takes the last three characters as they are, without checking for a dot, so "song.mp3" gives
    /// "mp3".
    /// </summary>
    string GetPostfixByPath(string path)
    {
        string postfix = string.Empty;
        for (int i = path.Length - 3; i < path.Length; i++) {
            postfix += path[i];
        }
        return postfix;
    }

	/// <summary>
	/// Waits waitTime seconds and then starts the actual load as a separate coroutine.
	/// </summary>
	IEnumerator DoLoadAudioFile(float waitTime, string path, GameObject _this)
	{
		yield return new WaitForSeconds(waitTime);
		StartCoroutine(LoadAudioFile(path, _this));
	}
    IEnumerator LoadAudioFile(string path, GameObject _this)
    {
        AudioClip new_clip = null;
        string type = string.Empty;
        
        // get file type
        type = GetPostfixByPath(path);

        // load file
        WWW www = new WWW("file: //" + path);
        // Up to three file URL prefixes are tried in order; the next one is tried only when the
        // previous request reported an error.
        yield return www;
        if (www.error != null) {
            www = new WWW("file://" + path);
            yield return www;
            if (www.error != null) {
                www = new WWW("file:///" + path);
                yield return www;
            }
        }

        // if all ok, then add
        if (www.error == null) {
            // The clip type follows the extension taken from the path; any other extension leaves
            // new_clip null.
            switch (type) {
                case "mp3":
                    {
                        new_clip = www.GetAudioClip(false, false, AudioType.MPEG);
                    }; break;
                case "wav":
                    {
                        new_clip = www.GetAudioClip(false, false, AudioType.WAV);
                    }; break;
            }

            // Only a finished download adds the clip. The button is re-enabled, and the clip is
            // named after the file without its last four characters and folder part, so
            // "C:/Music/song.mp3" gives "song". The clip is then appended to the playlist of the
            // Core_myplayer on the "playlist" object.
            if (www.progress == 1.0f) {
                _this.GetComponent<UIButton>().isEnabled = true;
                new_clip.name = FolderName(_this.transform.FindChild("path").GetComponent<UILabel>().text.Substring(0, 
				                           _this.transform.FindChild("path").GetComponent<UILabel>().text.Length - 4), false);
                GetObjByFunc("playlist")[0].GO.GetComponent<Core_myplayer>().playlist.Add(new_clip);
                
				// Sends "OnClick" to the stored opener object, then drops the request and releases
				// unused assets.
				FoldersOpener.SendMessage("OnClick");
				www = null;
				Resources.UnloadUnusedAssets();
            }
        }
    }

    void Awake()
    {
        _init(buttons, functions);
    }

    void Start()
    {
        // Runs in Start, after Awake has called _init, because it looks up the "ScrollView" and
        // "grid" objects through GetObjByFunc.
        Add_ScrollView(GetObjByFunc("ScrollView")[0].GO, GetObjByFunc("grid")[0].GO);
    }

    void Update()
    {

    }

}
