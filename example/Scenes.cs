// The host's part that Unity's scenes play: builds the objects that each scene, loaded by name,
// holds, with the scripts of src/ and their inspector fields, and steps the frame loop.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static void Load(string name)
    {
        // This is set before loading because LoadScene fills the new scene only through
        // Engine.build; without it every scene would load empty.
        Engine.build = Build;
        SceneManager.LoadScene(name);
    }

    // Holds the keys for that many seconds of frames.
    public static void Run(float seconds, params KeyCode[] keys)
    {
        Input.Hold(keys);
        // Keys stay held after the loop until the next Hold; 0.5 seconds gives round(0.5 / 0.02) =
        // 25 steps.
        for (int i = Engine.Frames(seconds); i > 0; i--) Engine.Step();
    }

    // The names of the sounds played since the last call.
    public static List<string> Sounds()
    {
        var sources = Engine.objects.SelectMany(o => o.components.OfType<AudioSource>()).ToList();
        var names = sources.SelectMany(s => s.played).Select(c => c.name).ToList();
        // Clearing each list makes the next call report only later sounds; sources on objects
        // already removed are not counted.
        sources.ForEach(s => s.played.Clear());
        return names;
    }

    /// <summary>
    /// The last match is the most recently added object with such a component, or default when none
    /// has one.
    /// </summary>
    public static T Find<T>() => Engine.objects.Select(o => o.GetComponent<T>()).LastOrDefault(c => c != null);

    static void Build(string scene)
    {
        // gameOver holds only the menu script, with no ground, player or spawner.
        if (scene == "gameOver")
        {
            new GameObject("menu").AddComponent<menuController>();
            return;
        }
        var ground = Box(new GameObject("ground") { tag = "ground" }, 100f, 1f, false);
        // The ground is 1 high and centred at y = -0.5, so its top is at y = 0.
        ground.transform.position = new Vector3(0f, -0.5f, 0f);
        foreach (var x in new[] { -15f, 15f })
        {
            // These are trigger walls 10 high at x = -15 and 15, each carrying
            // destroyer_collector.
            var edge = Box(At(new GameObject("destroyer"), x), 1f, 10f, false);
            edge.GetComponent<Collider2D>().isTrigger = true;
            edge.AddComponent<destroyer_collector>();
        }
        // The spawn points at x = -10 and 10 are paired with their field names for Add to set on a
        // spawner.
        var sides = new (string, object)[] { ("leftPos", At(new GameObject("leftPos"), -10f).transform), ("rightPos", At(new GameObject("rightPos"), 10f).transform) };
        if (scene == "Main menu")
        {
            new GameObject("menu").AddComponent<menuController>();
            Add<zom_spawner_mainMenu>(new GameObject("spawner"), sides.Append(("zomReference", new[] { Zombie<zom_mainMenu>("zombie") })).ToArray());
            return;
        }
        var audio = new GameObject("audio") { tag = "audio" };
        var manager = Add<audio_manager>(audio, ("musicSource", audio.AddComponent<AudioSource>()), ("SFXsource", audio.AddComponent<AudioSource>()));
        // Every AudioClip field of audio_manager gets a clip named after the field, so Sounds
        // reports those field names.
        foreach (var clip in typeof(audio_manager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            clip.SetValue(manager, new AudioClip { name = clip.Name });
        var bar = new GameObject("healthBar") { tag = "healthBar" };
        var slider = bar.AddComponent<Slider>();
        slider.maxValue = 100f;
        slider.value = 100f;
        Add<healthBar>(bar, ("slider", slider));
        var score = new GameObject("score");
        score.AddComponent<ScoreManager>().score_text = score.AddComponent<Text>();

        // The second argument makes the bullet a prefab kept out of Engine.objects; only copies
        // made by Instantiate enter the scene.
        var bullet = Box(new GameObject("bullet", true) { tag = "bullet" }, 0.2f, 0.2f);
        bullet.GetComponent<Collider2D>().isTrigger = true;
        bullet.GetComponent<Rigidbody2D>().gravityScale = 0f;
        Add<pistolBullet>(bullet, ("rb", bullet.GetComponent<Rigidbody2D>()), ("Impact", new GameObject("impact", true)));
        // A 1 by 2 box at y = 1 rests with its bottom on the ground's top at y = 0.
        var player = Box(At(new GameObject("leon") { tag = "Player" }, 0f), 1f, 2f);
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<leon>();
        var gun = player.AddComponent<pistol>();
        // Both fields point at the player's own transform, so both read the player's position.
        gun.pos = gun.firepoint = player.transform;
        gun.pistol_bullet = bullet;

        var spawner = new GameObject("spawner");
        spawner.AddComponent<DELAY>();
        Add<zom_spawner>(spawner, sides.Append(("zomReference", new[] { Zombie<zom>("zom1"), Zombie<zom>("zom2") })).ToArray());
    }

    static GameObject At(GameObject o, float x)
    {
        o.transform.position = new Vector3(x, 1f, 0f);
        return o;
    }

    static GameObject Box(GameObject o, float width, float height, bool body = true)
    {
        if (body) o.AddComponent<Rigidbody2D>();
        o.AddComponent<Collider2D>().size = new Vector2(width, height);
        return o;
    }

    static GameObject Zombie<T>(string name) where T : Component, new()
    {
        // Zombies are prefabs at x = 0, y = 1, handed to the spawners in the zomReference array.
        var zombie = Box(At(new GameObject(name, true) { tag = "enemy" }, 0f), 1f, 2f);
        zombie.AddComponent<T>();
        return zombie;
    }

    // Sets the component's inspector fields, private ones too.
    static T Add<T>(GameObject o, params (string name, object value)[] fields) where T : Component, new()
    {
        var c = o.AddComponent<T>();
        foreach (var (name, value) in fields)
            typeof(T).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(c, value);
        return c;
    }
}
