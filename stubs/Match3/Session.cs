// Stand-in for the match-3 engine kit (plain): the session (swaps, matches, jams, score, time and
// the end of the game), the hand that replays a move, and the kit's assistants for pages, sound,
// profile, language and parameters, which only keep their state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Berry.Utils;
using GAME;
using UnityEngine;

public class SessionAssistant : MonoBehaviour
{
    public static SessionAssistant main = Match3Kit.Add<SessionAssistant>();

    public class Move
    {
        public int2 from;
        public int2 to;
    }

    // The session state; MatchSystem saves and restores these fields by name.
    public int movesCount;
    public int swapEvent;
    public int[] countOfEachTargetCount = new int[6];
    public float timeLeft;
    public int eventCount;
    public int score;
    public int[] colorMask = new int[0];
    public int targetSugarDropsCount;
    public int creatingSugarDropsCount;
    public bool isPlaying;
    public bool outOfLimit;
    public bool reachedTheTarget;
    public int creatingSugarTask;
    public bool firstChipGeneration;
    public int matchCount;
    public int stars;
    public bool targetRoutineIsOver;
    public bool limitationRoutineIsOver;

    /// <summary>The player's input is taken only while this is true.</summary>
    public bool iteraction = true;
    public bool swaping;
    public int jellyCountTotal;
    public int blockCountTotal;
    public int lastMovementId;
    public int lastMatchID;

    internal void Begin(LevelProfile level)
    {
        movesCount = level.limitation == Limitation.Moves ? level.limit : 0;
        timeLeft = level.limitation == Limitation.Time ? level.limit : 0;
        score = eventCount = matchCount = stars = swapEvent = 0;
        outOfLimit = reachedTheTarget = swaping = false;
        colorMask = Enumerable.Range(0, Chip.chipTypes.Length).ToArray();
        isPlaying = true;
        iteraction = true;
    }

    internal string NextColor()
    {
        return Chip.chipTypes[colorMask[Slot.random.Next(LevelProfile.main.colorCount)]];
    }

    /// <summary>True when the board is idle.</summary>
    public bool CanIWait() { return !swaping; }

    public void EventCounter() { eventCount++; }

    /// <summary>The player's swap, as the input would make it; ignored unless it is the player's turn.</summary>
    public bool SwapByPlayer(int2 from, int2 to)
    {
        return iteraction && Swap(from, to, false);
    }

    internal bool Swap(int2 from, int2 to, bool byAI)
    {
        var a = Slot.GetSlot(from);
        var b = Slot.GetSlot(to);
        if (!isPlaying || !a || !b || !a.chip || !b.chip || Math.Abs(from.x - to.x) + Math.Abs(from.y - to.y) != 1) return false;
        Exchange(a, b);
        if (Matches().Count == 0) { Exchange(a, b); return false; }
        swaping = true;
        swapEvent++;
        Match3Kit.Publish(new SwapChipEvent { byAI = byAI, from = from, to = to });
        {
            if (limitation == Limitation.Moves) movesCount--;
            List<Slot> matched;
            while ((matched = Matches()).Count > 0)
            {
                string jam = LevelProfile.main.target == FieldTarget.Duel ? (DuelTargetPanel.playerTurn ? "Jam A" : "Jam B")
                    : LevelProfile.main.target == FieldTarget.Jam ? "Jam A" : null;
                foreach (var s in matched)
                {
                    if (jam != null) Jam.JamIt(s, jam);
                    DestroyImmediate(s.chip.gameObject);
                    s.chip = null;
                    score += 10;
                }
                matchCount++;
                lastMatchID++;
                Match3Kit.Publish(new MatchSolutionEvent());
                FieldAssistant.main.Refill();
            }
            reachedTheTarget = TargetReached();
        }
        swaping = false;
        CheckEnd();
        return true;
    }

    Limitation limitation { get { return LevelProfile.main.limitation; } }

    static void Exchange(Slot a, Slot b)
    {
        var c = a.chip;
        a.chip = b.chip;
        b.chip = c;
        a.chip.slot = a;
        b.chip.slot = b;
        a.chip.transform.SetParent(a.transform);
        b.chip.transform.SetParent(b.transform);
    }

    /// <summary>Slots in lines of three or more chips of one colour.</summary>
    static List<Slot> Matches()
    {
        var found = new HashSet<Slot>();
        foreach (var s in Slot.all.Values)
            foreach (var d in new[] { new int2(1, 0), new int2(0, 1) })
            {
                var line = new List<Slot> { s };
                for (var n = Slot.GetSlot(new int2(s.coord.x + d.x, s.coord.y + d.y)); n && n.chip && s.chip && n.chip.isColor && n.chip.name == s.chip.name;
                     n = Slot.GetSlot(new int2(n.coord.x + d.x, n.coord.y + d.y)))
                    line.Add(n);
                if (line.Count >= 3) found.UnionWith(line);
            }
        return found.ToList();
    }

    bool TargetReached()
    {
        switch (LevelProfile.main.target)
        {
            case FieldTarget.None: return score >= LevelProfile.main.firstStarScore;
            case FieldTarget.Jam: return Slot.all.Values.All(s => Jam.GetType(s) == "Jam A");
            default: return false;
        }
    }

    void Update()
    {
        if (!isPlaying || LevelProfile.main == null || limitation != Limitation.Time || swaping) return;
        timeLeft -= Time.deltaTime;
        CheckEnd();
    }

    /// <summary>
    /// Ends the session once the target is reached or the limit is used up; OutOfLimitEvent comes
    /// first, and a handler that gives more time keeps the session going.
    /// </summary>
    void CheckEnd()
    {
        if (!isPlaying) return;
        if (!reachedTheTarget)
        {
            bool spent = limitation == Limitation.Time ? timeLeft <= 0 : movesCount <= 0;
            if (!spent) return;
            if (limitation == Limitation.Time) timeLeft = 0;
            outOfLimit = true;
            Match3Kit.Publish(new OutOfLimitEvent());
            if (limitation == Limitation.Time ? timeLeft > 0 : movesCount > 0) { outOfLimit = false; return; }
        }
        isPlaying = false;
        Match3Kit.Publish(new GameOverEvent());
    }
}

/// <summary>The hand that plays a move on the board, as the other player's or the engine's.</summary>
public class TedsHand : MonoBehaviour
{
    public IEnumerator PlayRoutine(SessionAssistant.Move move)
    {
        SessionAssistant.main.Swap(move.from, move.to, true);
        Destroy(gameObject);
        yield break;
    }

    public void Play(SessionAssistant.Move move) { StartCoroutine(PlayRoutine(move)); }
}

public class ContentAssistant : MonoBehaviour
{
    public static ContentAssistant main = Match3Kit.Add<ContentAssistant>();

    public T GetItem<T>(string key) where T : Component { return new GameObject(key).AddComponent<T>(); }
}

/// <summary>A page or panel; UIAssistant shows and hides them by their GameObject's name.</summary>
public class CPanel : MonoBehaviour
{
    internal static readonly List<CPanel> all = new List<CPanel>();
    public static int uiAnimation;
    public CPanel() { all.Add(this); }
    internal static void Show(string name, bool visible)
    {
        foreach (var p in all.Where(p => p && p.name == name).ToList()) p.gameObject.SetActive(visible);
    }
}

public class UIAssistant : MonoBehaviour
{
    public static UIAssistant main = Match3Kit.Add<UIAssistant>();
    public static Action onScreenResize = delegate { };
    public List<string> history = new List<string>();
    string current = "";

    public void ShowPage(string page)
    {
        if (current != page && current != "") { CPanel.Show(current, false); history.Add(current); }
        current = page;
        CPanel.Show(page, true);
    }

    public void ShowPreviousPage()
    {
        if (history.Count == 0) return;
        CPanel.Show(current, false);
        current = history[history.Count - 1];
        history.RemoveAt(history.Count - 1);
        CPanel.Show(current, true);
    }

    public string GetCurrentPage() { return current; }

    public void SetPanelVisible(string name, bool visible, bool immediate = false) { CPanel.Show(name, visible); }
}

public class GameCamera : MonoBehaviour
{
    public static GameCamera main = Match3Kit.Add<GameCamera>();
    public static Camera cam = Match3Kit.Add<Camera>();
    public bool playing;
    public void OnScreenResize() { }

    public IEnumerator HideFieldRoutine()
    {
        playing = false;
        yield break;
    }
}

public class AudioAssistant : MonoBehaviour
{
    public static AudioAssistant main = Match3Kit.Add<AudioAssistant>();
    public float musicVolume = 1f;
    public float sfxVolume = 1f;
    public static void Shot(string clip) { }
    public void ChangeMusicVolume(float v) { musicVolume = v; }
    public void ChangeSFXVolume(float v) { sfxVolume = v; }
}

public class UserProfile
{
    readonly Dictionary<string, int> items = new Dictionary<string, int>();
    public DateTime lastSave;
    public DateTime next_life_time;
    public int this[string key] { get { return items.TryGetValue(key, out var v) ? v : 0; } set { items[key] = value; } }
}

public static class UserProfileUtils
{
    static readonly UserProfile device = new UserProfile { ["life"] = 5 };
    /// <summary>The profile kept on this device.</summary>
    public static UserProfile ReadProfileFromDevice() { return device; }
}

public class ProfileAssistant : MonoBehaviour
{
    public static ProfileAssistant main = Match3Kit.Add<ProfileAssistant>();
    public UserProfile local_profile = UserProfileUtils.ReadProfileFromDevice();
}

public class ProjectParameters : MonoBehaviour
{
    public static ProjectParameters main = Match3Kit.Add<ProjectParameters>();
    public int refilling_time = 30;
    public int lifes_limit = 5;
}

public class LocalizationAssistant : MonoBehaviour
{
    public static LocalizationAssistant main = Match3Kit.Add<LocalizationAssistant>();
    public List<SystemLanguage> languages = new List<SystemLanguage> { SystemLanguage.Chinese, SystemLanguage.English };
    public SystemLanguage current_language = SystemLanguage.Chinese;
    public void LearnLanguage(SystemLanguage language) { current_language = language; }
}
