// The start: does the engine's part (see GameBuilder), then takes typed commands: a button or toggle
// name clicks it; "Escape" holds the back key for a frame; "drag DX DY" is a one-frame touch move; a
// slider name and a value ("VolumeSlider 0.4") sets that slider; a number runs that many frames;
// "quit" (or the end of input) ends through OnApplicationQuit.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        GameBuilder.Start();
        GameBuilder.RunFrames(300);
        Show();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (int.TryParse(words[0], out int frames)) GameBuilder.RunFrames(frames);
            else if (words[0] == "Escape")
            {
                Input.SetKey(KeyCode.Escape, true);
                StandIn.RunFrame();
                Input.SetKey(KeyCode.Escape, false);
            }
            else if (words[0] == "drag" && words.Length == 3)
            {
                Input.SetTouch(TouchPhase.Moved, new Vector2(float.Parse(words[1]), float.Parse(words[2])));
                StandIn.RunFrame();
            }
            else if (words.Length == 2 && float.TryParse(words[1], out float value))
            {
                if (GameBuilder.Slide(words[0], value)) StandIn.RunFrame();
                else Console.WriteLine("No active slider named " + words[0]);
            }
            else if (GameBuilder.Click(words[0])) StandIn.RunFrame();
            else Console.WriteLine("No active button or toggle named " + words[0]);
            Show();
        }
        App.Instance.SendMessage("OnApplicationQuit");
    }

    static void Show()
    {
        var layers = UIMgr.Instance.GetComponentsInChildren<BaseLayer>().Select(l => l.id.ToString());
        var dlgs = UIMgr.Instance.GetComponentsInChildren<BaseDlg>().Select(d => d.id.ToString());
        Console.WriteLine("> layer: " + string.Join(", ", layers) + "  dialogs: " + string.Join(", ", dlgs.DefaultIfEmpty("none")));
    }
}
