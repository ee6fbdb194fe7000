using System;
using System.Collections.Generic;
using UnityEngine;

// The start: builds the arena and plays its frames, 60 a second, on the keys read from standard input.
// Each line names the keys held (KeyCode names) and optionally *N to hold them for N frames; '#' starts a comment.
Engine.log = Console.Out;
Arena.Register();
Engine.LoadScene(Arena.Name);
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    var text = line.Split('#')[0].Trim();
    if (text.Length == 0)
        continue;
    Console.WriteLine("> " + text);
    int frames = 1;
    var keys = new List<KeyCode>();
    foreach (var word in text.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        if (word.StartsWith('*') && int.TryParse(word.Substring(1), out var count))
            frames = count;
        else if (Enum.TryParse<KeyCode>(word, true, out var key))
            keys.Add(key);
        else
            Console.WriteLine("  no such key: " + word);
    }
    Input.Hold(keys.ToArray());
    for (int i = 0; i < frames && !Engine.quit; i++)
        Engine.Step(1 / 60f);
    var player = GameObject.FindWithTag("Player");
    Console.WriteLine($"t={Time.time:0.00}s player {player?.transform.position} fov {player?.GetComponent<PlayerMove>().mainCam.fieldOfView:0.0} timeScale {Time.timeScale:0.00}");
}
Engine.End();
