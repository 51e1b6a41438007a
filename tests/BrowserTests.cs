/*
 * Tests the folder browser of the example, driven by clicks on its rows. Music() lays out a folder
 * in the test's data folder, Browse clicks FillFolder to open the browser at the root and then
 * walks down one folder per click, and Labels reads the visible text of each row of the Grid.
 * Click finds a row by the text of its "path" label and clicks it by index, so each lookup depends
 * on what the previous click listed. Loading a file is checked on the playlist of PlayerLeft.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BrowserTests
{
    static string[] Labels()
    {
        return Program.Find("Grid").transform.Cast<Transform>().Select(row => row.FindChild("Label").GetComponent<UILabel>().text).ToArray();
    }

    static string Click(string path)
    {
        // When no row has that path, FindIndex gives -1 and the click is sent to "Grid/-1".
        int index = Program.Find("Grid").transform.Cast<Transform>().ToList().FindIndex(row => row.FindChild("path").GetComponent<UILabel>().text == path);
        return Host.Run("click Grid/" + index);
    }

    // Opens the browser and walks from the root down to the folder.
    static string Browse(string folder)
    {
        Host.Run("click FillFolder");
        string path = "";
        // The path grows by one part per click: for "/tmp/a/music" the clicks are on "/tmp",
        // "/tmp/a" and "/tmp/a/music".
        foreach (string part in folder.Trim('/').Split('/')) Click(path += "/" + part);
        return folder;
    }

    static string Music()
    {
        string dir = Directory.CreateDirectory(Path.Combine(Host.Data, "music")).FullName;
        Directory.CreateDirectory(Path.Combine(dir, "sub"));
        File.WriteAllText(Path.Combine(dir, "notes.txt"), "");
        File.WriteAllText(Path.Combine(dir, "LOUD.MP3"), "");
        using (FileStream big = File.Create(Path.Combine(dir, "big.mp3"))) big.SetLength(38000001);
        File.Copy(Host.Wav(new float[100]), Path.Combine(dir, "song.wav"));
        return dir;
    }

    [Fact]
    public void AFileRowLoadsIntoThePlaylistAndTheListStartsAgainFromTheRoot()
    {
        Host.Open();
        string song = Path.Combine(Browse(Music()), "song.wav");
        // Only these three rows appear: notes.txt, LOUD.MP3 and big.mp3 from Music() are given no
        // row.
        Assert.Equal(new[] { "<<", "sub", "song.wav" }, Labels());
        Click(song);
        // Grid/2 is the song.wav row, after "<<" and "sub".
        Assert.False(Host.Get<UIButton>("Grid/2").isEnabled);
        Host.Run("wait 0.3");
        Assert.Equal("song", Host.Get<Core_myplayer>("PlayerLeft").playlist.Single().name);
        // After the load the list is back at the root: one row for each root folder and for each
        // root file ending in "mp3" or "wav", matched case-sensitively.
        Assert.Equal(Directory.GetDirectories("/").Length + Directory.GetFiles("/").Count(f => f.EndsWith("mp3") || f.EndsWith("wav")), Labels().Length);
        Assert.DoesNotContain("<<", Labels());
    }

    [Fact]
    public void BackGoesUpAndTheRootHasNoBackRow()
    {
        Host.Open();
        string music = Browse(Music());
        // The back row is found by the parent folder's path with a trailing slash.
        Click(Path.GetDirectoryName(music) + "/");
        Assert.Equal("<<", Labels()[0]);
        Assert.Contains("music", Labels());
        Host.Run("click FillFolder");
        Assert.NotEqual("<<", Labels()[0]);
        Assert.Equal(Path.GetFileName(Directory.GetDirectories("/")[0]), Labels()[0]);
    }

    [Fact]
    public void AFileThatFailsToLoadStaysDisabledAndIsNotAdded()
    {
        Host.Open();
        string song = Path.Combine(Browse(Music()), "song.wav");
        File.Delete(song);
        Click(song);
        Host.Run("wait 0.3");
        Assert.False(Host.Get<UIButton>("Grid/2").isEnabled);
        Assert.Empty(Host.Get<Core_myplayer>("PlayerLeft").playlist);
    }

    [Fact]
    public void TheOpenerIsNotTakenBackOnAnAnswerFromAnotherSender()
    {
        Host.Open(change: () => {
            // With three players and a third Core_myplayer present, clicking FillFolder again must
            // leave the opened folder's rows unchanged.
            Program.Find("Browser").GetComponent<Core_Folders>().NofPlayer = 3;
            new GameObject("Player3").AddComponent<Core_myplayer>().number = 3;
        });
        Browse(Host.Data);
        string[] inside = Labels();
        Host.Run("click FillFolder");
        Assert.Equal(inside, Labels());
    }
}
