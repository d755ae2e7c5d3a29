// The example host: does the engine's part that the scripts can't, building each scene in code,
// running frames and taking the player's actions typed on standard input, one a line:
//   wait S                  runs S seconds of frames of 1/60 s
//   OBJECT METHOD [ARG...]  calls METHOD on the object's components (or SetActive on the object)
//   show OBJECT             prints whether the object is active and what it shows
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>The name of a scene that these sources don't hold, once the scripts load one.</summary>
    public static string ended;

    static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : Scenes.Play, args.Length > 1 ? int.Parse(args[1]) : 1);
        string line;
        while (ended == null && (line = Console.ReadLine()) != null)
            if (line.Trim().Length > 0) Console.WriteLine(Run(line));
    }

    /// <summary>Starts the program on a scene, as the level-selection screen would with that level.</summary>
    public static void Start(string scene, int level)
    {
        Time.timeScale = 1;
        ended = null;
        LevelSelection.levelToLoad = level;
        SceneManager.loader = Load;
        SceneManager.LoadScene(scene);
    }

    static void Load(string scene)
    {
        if (!Scenes.Build(scene))
        {
            ended = scene;
            Console.WriteLine("scene " + scene + " loaded; it is not in these sources, so the host ends");
        }
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60) && ended == null; i++) Time.RunFrame(1 / 60f);
    }

    /// <summary>Of objects of one name, the one least hidden: active, else the fewest hidden objects above it.</summary>
    public static GameObject Find(string name) =>
        Object.FindObjectsOfType<GameObject>(true).Where(g => g.name == name).OrderBy(Hidden).FirstOrDefault()
        ?? throw new ArgumentException("no object named " + name);

    static int Hidden(GameObject go)
    {
        int hidden = 0;
        for (var t = go.transform; t != null; t = t.parent) hidden += t.gameObject.activeInHierarchy ? 0 : 1;
        return hidden;
    }

    /// <summary>Runs one line of the player's input and says what came of it.</summary>
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            if (words[0] == "wait")
            {
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                return "waited " + words[1] + " s";
            }
            if (words[0] == "show") return Show(Find(words[1]));
            var go = Find(words[0]);
            if (words[1] == "SetActive")
            {
                go.SetActive(bool.Parse(words[2]));
                return "ok";
            }
            foreach (var c in go.GetComponents())
            {
                var m = c.GetType().GetMethod(words[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m == null) continue;
                var ps = m.GetParameters();
                object[] values = ps.Select((p, i) => i + 2 < words.Length ? Value(p.ParameterType, words[i + 2]) : null).ToArray();
                if (m.Invoke(c, values) is IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
                return "ok";
            }
            return "no " + words[1] + " on " + words[0];
        }
        catch (Exception e)
        {
            return "failed: " + (e.InnerException ?? e).Message;
        }
    }

    static Component[] GetComponents(this GameObject go) => Object.FindObjectsOfType<Component>(true).Where(c => c.gameObject == go).ToArray();

    static object Value(Type type, string word)
    {
        if (type == typeof(GameObject)) return Find(word);
        if (typeof(Collider).IsAssignableFrom(type)) return Find(word).GetComponent<Collider>();
        if (type == typeof(Collision)) return new Collision { gameObject = Find(word) };
        if (type.IsEnum) return Enum.Parse(type, word);
        return Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
    }

    public static string Show(GameObject go)
    {
        string s = go.name + (go.activeInHierarchy ? " active" : " inactive") + " at " + go.transform.position;
        if (go.GetComponent<Text>() is Text text) s += " text \"" + text.text.Replace("\n", "\\n") + "\"";
        if (go.GetComponent<Slider>() is Slider slider) s += " value " + slider.value.ToString("0.##", CultureInfo.InvariantCulture);
        if (go.GetComponent<Image>() is Image image)
            s += string.Format(CultureInfo.InvariantCulture, " fill {0:0.##} colour ({1:0.##}, {2:0.##}, {3:0.##}) alpha {4:0.##}{5}",
                image.fillAmount, image.color.r, image.color.g, image.color.b, image.color.a, image.enabled ? "" : " hidden");
        if (go.GetComponent<AudioSource>() is AudioSource sound) s += sound.isPlaying ? " playing" : " silent";
        if (go.GetComponent<Rigidbody>() is Rigidbody body) s += body.isKinematic ? " held" : " free";
        if (go.GetComponent<Renderer>() is Renderer renderer) s += " material " + renderer.material?.name;
        return s;
    }
}
