using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A deck's player: holds the playlist that Core_Folders fills, and gives the folder browser its
/// opener back.
/// </summary>
public class Core_myplayer : Core {

    public List<AudioClip> playlist = new List<AudioClip>();

    public override void _ReciveMessage(string func, int from)
    {
        switch (func) {
            case "EnableFillPlaylist":
                {
                    _SendMessege("EnableFillFolders", number, from);
                }; break;
        }
    }
}
