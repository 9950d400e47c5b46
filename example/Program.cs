/*
 * Drives the game from standard input. After one frame has run, each non-empty line is parsed once
 * into a target object, an optional number and a set of keys. It is then taken as show or hide, a
 * message to the scripts of one object, or frames to step with keys held, checked in that order.
 * The state line prints after every accepted line and never after a rejected one. The quit flag is
 * checked before each read.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The host's part: loads the scene, then reads typed lines of held keys and scene events, and
// prints the game's state after each.
bool quit = false;
// The handler only sets a flag and prints. A Quit that fires while a line runs still lets that
// line's state print before the loop stops.
Application.quitting += () =>
{
    quit = true;
    Console.WriteLine("Application.Quit");
};
Scene.Load();
// Unity runs the first frame as soon as the scene is loaded, so every Start has run.
Engine.Step(1);
Console.WriteLine(State());
string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    // For show and hide the last word names the object, so "show HUD" targets HUD. Otherwise the
    // part of the first word before any dot is used, so "Menu.PlayMusic" targets Menu, while a key
    // line such as "D 10" finds no object.
    var target = Scene.Find(words[0] == "show" || words[0] == "hide" ? words[words.Length - 1] : words[0].Split('.')[0]);
    float value = 0;
    // Only a line of exactly two words whose second parses as an invariant-culture float is
    // valued. For example, "Volume.VolumeChange 0.3" carries 0.3.
    bool valued = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    // A lone "-" holds no keys, so "- 50" just lets 50 frames pass. "D+Space" holds both keys. Any
    // name that is not a KeyCode becomes None, which the step branch rejects.
    var keys = words[0] == "-" ? new KeyCode[0] : words[0].Split('+').Select(k => Enum.TryParse(k, out KeyCode key) ? key : KeyCode.None).ToArray();
    if ((words[0] == "show" || words[0] == "hide") && target != null)
    {
        target.SetActive(words[0] == "show");
    }
    else if (words[0].Contains('.') && target != null && (words.Length == 1 || valued))
    {
        target.SendMessage(words[0].Split('.')[1], valued ? value : null);
    }
    else if (!keys.Contains(KeyCode.None) && words.Length <= 2 && int.TryParse(words.Length == 2 ? words[1] : "1", out int frames))
    {
        // Frames default to 1, so "D" alone holds D for one frame. "D 0" or a negative count steps
        // nothing but still prints the state.
        Engine.Step(frames, keys);
    }
    else
    {
        Console.WriteLine("? expected: KEYS [frames] | Object.Method [value] | show Object | hide Object");
        continue;
    }
    Console.WriteLine(State());
}

// Builds one invariant-culture line from live component state. Flags lists only the animator
// booleans that are true, and trails counts the Trail(Clone) objects still in the scene. The
// sprite reads as tinted whenever its green channel is under 1. Follow reads on only while
// ControlCamera is enabled and EnableFollow is set.
static string State()
{
    var fiammella = Scene.Find("Fiammella");
    var logic = fiammella.GetComponent<FiammellaLogic>();
    var animator = fiammella.GetComponent<Animator>();
    var sprite = fiammella.GetComponent<SpriteRenderer>();
    var camera = Scene.Find("MainCamera");
    var menu = Scene.Find("Menu").GetComponent<Animator>();
    var flags = new[] { "back", "front", "dx", "sx", "idle", "death", "revive" }.Where(animator.GetBool);
    var shown = new[] { "FiammellaContainer", "Fiammella", "gate1", "gate2", "gate3", "eviltree_1", "eviltree_2", "eviltree_3",
        "BonfireUnlit", "BonfireLit", "GameOverCanvas", "Play", "Volume", "Quit", "Selector", "HUD" }.Where(n => Scene.Find(n).activeInHierarchy);
    var burning = new[] { 1, 2, 3 }.Where(n => Scene.Find("eviltree_" + n + "_fire").GetComponent<ParticleSystem>().isPlaying);
    var sounds = camera.GetComponents<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name);
    var follow = camera.GetComponent<ControlCamera>();
    return string.Format(CultureInfo.InvariantCulture,
        "t={0:F2} flame=({1:F2}, {2:F2}) health={3:F1} scale={4:F2} anim={5}{6} sprite={7}{8} trails={9} sparks={10} fire={11} " +
        "shown={12} camera={13} size={14:F2} follow={15} zoom={16} shake={17} sounds={18} volume={19:F2} strength={20} reset={21} menu={22}{23}",
        Time.time, fiammella.transform.position.x, fiammella.transform.position.y, logic.Health, fiammella.transform.localScale.x,
        animator.enabled ? "on:" : "off:", string.Join(",", flags), sprite.enabled ? "on" : "off", sprite.color.g < 1 ? ",tinted" : "",
        Engine.Objects.Count(o => o.name == "Trail(Clone)"), Scene.Find("FiammellaContainer").GetComponent<ParticleSystem>().isPlaying ? "on" : "off",
        string.Join(",", burning), string.Join(",", shown), camera.transform.position, Camera.main.orthographicSize,
        follow.enabled && follow.EnableFollow ? "on" : "off", camera.GetComponent<ZoomCamera>().enabled ? "on" : "off",
        camera.GetComponent<CameraShake>().enabled ? "on" : "off", string.Join(",", sounds), AudioListener.volume,
        Scene.Find("GameOverCanvas").GetComponent<Animator>().GetFloat("Strength"),
        Scene.Find("GameController").GetComponent<GameController>().isResetEnabled ? "on" : "off",
        menu.enabled ? "on" : "off", menu.GetBool("EndTitle") ? ",EndTitle" : "");
}
