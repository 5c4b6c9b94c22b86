// The start: plays the engine's part for the game. It loads scene 0, then reads standard input a line at
// a time: a line naming a public method of a live script calls it, as clicking that button does; any
// other line holds the keys it names (W, A, S, D, Space, Escape) for one second of frames, and an empty
// line waits one second. After each line it prints what the scene shows.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

Engine.Builder = Scenes.Build;
Engine.Load(0);
string line;
while (Engine.Stopped == null && (line = Console.ReadLine()) != null)
{
    line = line.Trim();
    var button = Engine.Objects.SelectMany(go => go.GetComponents<MonoBehaviour>())
        .Select(script => (script, method: script.GetType().GetMethod(line, Type.EmptyTypes)))
        .FirstOrDefault(b => b.method != null && b.method.DeclaringType.Assembly == typeof(Menu).Assembly);
    if (button.method != null)
    {
        button.method.Invoke(button.script, null);
        Engine.Run(1);
    }
    else
    {
        var keys = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Where(key => Enum.IsDefined(typeof(KeyCode), key)).Select(Enum.Parse<KeyCode>).ToList();
        keys.ForEach(Engine.Hold);
        Engine.Run(50);
        keys.ForEach(Engine.Release);
    }
    Console.WriteLine(Report());
}
Console.WriteLine("run ends: " + (Engine.Stopped ?? "end of input"));

static string Report()
{
    var pause = UnityEngine.Object.FindObjectOfType<PauseMenu>();
    var level = UnityEngine.Object.FindObjectOfType<Leveling>();
    var player = UnityEngine.Object.FindObjectOfType<Player>();
    var texts = Engine.Objects.Select(go => go.GetComponent<Text>()).Where(text => text != null).Select(text => text.text.Trim());
    var panels = new[] { pause?.pauseMenu, pause?.gameOver, level?.Victory }.Where(panel => panel != null && panel.activeSelf).Select(panel => panel.name);
    var counts = Engine.Objects.Where(go => go.activeSelf).GroupBy(go => go.name).Select(g => $"{g.Key} {g.Count()}");
    return $"scene {Engine.Scene} | t {Time.fixedTime:0.00} | {string.Join(" | ", texts)} | shown: {string.Join(", ", panels)}"
        + (player ? $" | player {player.transform.position} heading {player.transform.eulerAngles.z}" : " | no player")
        + $" | {string.Join(", ", counts)}";
}
