// Stand-in for the match-3 engine kit (plain; a whole engine is not rebuilt): an 8x8 board whose
// chip colours follow Slot.InitRandom's seed, so two peers with one seed build one board. A swap
// exchanges two chips, clears lines of three or more, jams their slots for the player who moved,
// lets chips fall and refills from the seeded random. The session runs its time down while playing
// and publishes the game's events on the uFrame bus.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Berry.Utils;
using GAME;
using UnityEngine;

public enum FieldTarget { None, Jelly, Block, Color, SugarDrop, Jam, Duel }

public enum Limitation { Moves, Time }

public class LevelProfile
{
    public static LevelProfile main;
    public int level;
    public int width = 8;
    public int height = 8;
    public int colorCount = 5;
    public FieldTarget target = FieldTarget.None;
    public Limitation limitation = Limitation.Time;
    public int limit = 120;
    public bool use_ai;
    public int firstStarScore = 150;
    public int secondStarScore = 300;
    public int thirdStarScore = 450;
    public int[] countOfEachTargetCount = new int[6];
    public int targetSugarDropsCount;
}

public static class Level
{
    /// <summary>
    /// The levels of the scenes loaded, 1 to 60: plain score races, or the jam duels while the
    /// FaceToFace scene is loaded. After Clear() the engine fills it again on its next frame.
    /// </summary>
    public static Dictionary<int, LevelProfile> all = new Dictionary<int, LevelProfile>();

    internal static bool duel;

    internal static void Load(bool duelScene)
    {
        duel = duelScene;
        all.Clear();
        for (int i = 1; i <= 60; i++)
            all[i] = new LevelProfile { level = i, target = duel ? FieldTarget.Duel : FieldTarget.None, limit = duel ? 300 : 120 };
    }
}

/// <summary>The engine's own objects, made on first use.</summary>
static class Match3Kit
{
    static GameObject root;

    public static T Add<T>() where T : Component
    {
        if (!root)
        {
            root = new GameObject("Match3");
            UnityEngine.Object.DontDestroyOnLoad(root);
            root.AddComponent<Match3Updater>();
        }
        return root.GetComponent<T>() ?? root.AddComponent<T>();
    }

    public static void Publish(object evt) { uFrame.Kernel.uFrameKernel.EventAggregator.Publish(evt); }
}

class Match3Updater : MonoBehaviour
{
    void Update()
    {
        bool duel = GameObject.Find("FaceToFaceScene") != null;
        if (Level.all.Count == 0 || duel != Level.duel) Level.Load(duel);
    }
}

public class Block : MonoBehaviour { public int level; }
public class Jelly : MonoBehaviour { public int level; }

public class Jam : MonoBehaviour
{
    public string type;

    public static string GetType(Slot slot) { return slot && slot.jam ? slot.jam.type : ""; }

    public static void JamIt(Slot slot, string type)
    {
        if (!slot) return;
        if (string.IsNullOrEmpty(type)) { if (slot.jam) DestroyImmediate(slot.jam); return; }
        (slot.jam ? slot.jam : slot.gameObject.AddComponent<Jam>()).type = type;
    }
}

public class Chip : MonoBehaviour
{
    public static string[] chipTypes = { "Red", "Green", "Blue", "Yellow", "Purple", "Orange" };
    public Slot slot;
    public int movementID;
    public string jamType = "";

    public bool isColor { get { return chipTypes.Contains(name); } }

    IEnumerator ChipPhysics() { yield break; }

    /// <summary>Takes the chip off the board, jamming its slot with jamType, and refills the board.</summary>
    public void DestroyChip()
    {
        var s = slot;
        if (!string.IsNullOrEmpty(jamType)) Jam.JamIt(s, jamType);
        if (!isColor) Match3Kit.Publish(new BombEvent { bomb = name });
        s.chip = null;
        DestroyImmediate(gameObject);
        FieldAssistant.main.Refill();
    }
}

public class Slot : MonoBehaviour
{
    public static Dictionary<int2, Slot> all = new Dictionary<int2, Slot>();
    public static Transform folder;
    public static int seed;
    internal static System.Random random = new System.Random();

    public int2 coord;
    public Chip chip;
    public Block block { get { return GetComponent<Block>(); } }
    public Jelly jelly { get { return GetComponent<Jelly>(); } }
    public Jam jam { get { return GetComponent<Jam>(); } }

    /// <summary>New chips' colours follow this seed from here on.</summary>
    public static void InitRandom(int s)
    {
        seed = s;
        random = new System.Random(s);
    }

    public static Slot GetSlot(int2 c) { return all.TryGetValue(c, out var s) ? s : null; }

    void OnDestroy() { if (GetSlot(coord) == this) all.Remove(coord); }

    public void SetBlock(string name, int level) { Set<Block>(name, b => b.level = level); }
    public void SetJelly(string name, int level) { Set<Jelly>(name, j => j.level = level); }

    void Set<T>(string name, Action<T> init) where T : Component
    {
        var c = GetComponent<T>();
        if (c) DestroyImmediate(c);
        if (string.IsNullOrEmpty(name)) return;
        c = gameObject.AddComponent<T>();
        c.name = name;
        init(c);
    }

    public void SetChip(string name)
    {
        if (chip) DestroyImmediate(chip.gameObject);
        chip = null;
        if (string.IsNullOrEmpty(name)) return;
        var go = new GameObject(name);
        go.transform.SetParent(transform);
        chip = go.AddComponent<Chip>();
        chip.slot = this;
        chip.movementID = ++SessionAssistant.main.lastMovementId;
    }
}

public static class SlotGravity
{
    public static void Reshading() { }
}

public class FieldAssistant : MonoBehaviour
{
    public static FieldAssistant main = Match3Kit.Add<FieldAssistant>();

    /// <summary>Builds the board of LevelProfile.main, starts the session and publishes GameStartEvent.</summary>
    IEnumerator StartLevelRoutine()
    {
        var level = LevelProfile.main;
        var session = SessionAssistant.main;
        RemoveField();
        folder = new GameObject("Field").transform;
        Slot.folder = folder;
        session.Begin(level);
        Match3Kit.Publish(new NewColorMaskEvent());
        for (int x = 0; x < level.width; x++)
            for (int y = 0; y < level.height; y++)
            {
                var go = new GameObject("Slot " + x + "," + y);
                go.transform.SetParent(folder);
                var slot = go.AddComponent<Slot>();
                slot.coord = new int2(x, y);
                Slot.all[slot.coord] = slot;
                string color;
                do color = session.NextColor(); while (MakesLine(slot.coord, color));
                slot.SetChip(color);
            }
        GameCamera.main.playing = true;
        UIAssistant.main.ShowPage("Field");
        Match3Kit.Publish(new GameStartEvent());
        yield break;
    }

    Transform folder;

    static bool MakesLine(int2 c, string color)
    {
        Func<int, int, bool> same = (dx, dy) => Slot.GetSlot(new int2(c.x - dx, c.y - dy)) is Slot s && s.chip && s.chip.name == color;
        return same(1, 0) && same(2, 0) || same(0, 1) && same(0, 2);
    }

    /// <summary>The board goes at the end of the frame, as Unity's Destroy does; each slot leaves Slot.all then.</summary>
    public void RemoveField()
    {
        if (folder) Destroy(folder.gameObject);
        GameCamera.main.playing = false;
    }

    public void AddPowerup(int2 coord, string powerup, System.Random random)
    {
        var slot = Slot.GetSlot(coord);
        if (slot && !string.IsNullOrEmpty(powerup)) slot.SetChip(powerup);
    }

    /// <summary>Chips fall down their columns and the empty slots on top get new chips.</summary>
    internal void Refill()
    {
        foreach (var column in Slot.all.Values.GroupBy(s => s.coord.x).OrderBy(g => g.Key))
        {
            var slots = column.OrderBy(s => s.coord.y).ToList();
            var chips = slots.Where(s => s.chip).Select(s => s.chip).ToList();
            for (int i = 0; i < slots.Count; i++)
            {
                if (i < chips.Count)
                {
                    slots[i].chip = chips[i];
                    chips[i].slot = slots[i];
                    chips[i].transform.SetParent(slots[i].transform);
                }
                else
                {
                    slots[i].chip = null;
                    slots[i].SetChip(SessionAssistant.main.NextColor());
                }
            }
        }
    }
}
