// The start: loads "Main menu" and runs the frame loop on typed lines, keys held for some
// seconds ("D 0.5", "Mouse1 Mouse0 0.02", "2") or a menu button to click ("playGame").
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Invariant culture makes float.TryParse read "0.5" with a dot, and the printed numbers
        // use a dot, on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // A fixed seed makes UnityEngine.Random draw the same numbers on each run.
        UnityEngine.Random.InitState(1);
        Scenes.Load("Main menu");
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // Only public instance methods declared on menuController itself count as buttons; any
            // other word gives null here.
            var button = typeof(menuController).GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            // All words but the last are key names; for "2" this is empty, so Run holds no keys
            // for 2 seconds.
            var keys = words[..^1];
            if (words.Length == 1 && button != null) button.Invoke(Scenes.Find<menuController>(), null);
            else if (float.TryParse(words[^1], out var seconds) && keys.All(Enum.GetNames<KeyCode>().Contains))
                Scenes.Run(seconds, keys.Select(Enum.Parse<KeyCode>).ToArray());
            else
            {
                // Unparsed input skips the status line.
                Console.WriteLine($"unknown: {line}");
                continue;
            }
            var player = Scenes.Find<leon>();
            // Build adds the slider and the score text together with leon, so they are read only
            // when a player exists.
            Console.WriteLine($"{SceneManager.GetActiveScene().name,-9} t={Time.time,5:0.00}" +
                (player == null ? "" : $" leon x={player.transform.position.x:0.00} y={player.transform.position.y:0.00} {player.GetComponent<Animator>().state,-4} health={player.health,3} bar={Scenes.Find<Slider>().value,3} score={Scenes.Find<Text>().text}") +
                $" zombies at [{string.Join(" ", Engine.objects.Where(o => o.CompareTag("enemy")).Select(o => o.transform.position.x.ToString("0.0")))}] sounds: {string.Join(" ", Scenes.Sounds())}");
        }
    }
}
