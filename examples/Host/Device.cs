using System.Collections.Generic;
using System.Linq;
using System.Text;
using CFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Stands in for the player's device: taps on the town or on the UI, keys, pause and resume, and
/// what the screen shows.
/// </summary>
public static class Device
{
    /// <summary>
    /// A finger on the active scene object at that path (e.g. "Root/Logic/Bakery"); false if none.
    /// </summary>
    public static bool TapScene(string path)
    {
        int cut = path.IndexOf('/');
        GameObject root = GameObject.Find("/" + (cut < 0 ? path : path.Substring(0, cut)));
        Transform t = root == null ? null : Find(root.transform, cut < 0 ? "" : path.Substring(cut + 1));
        if (t == null || !t.gameObject.activeInHierarchy || Camera.main == null)
        {
            return false;
        }
        TapWorld(t.position);
        return true;
    }

    /// <summary>
    /// A finger on the screen where that point of the town shows.
    /// </summary>
    public static void TapWorld(Vector3 point)
    {
        Input.mousePosition = Camera.main.WorldToScreenPoint(point);
        Input.PressMouseButton(0);
        EngineLoop.Step();
        Input.ReleaseMouseButton(0);
    }

    /// <summary>
    /// A finger on a UI object, by its path from the UI root ("GamePanel/Root/QuestBtn"); false
    /// when it is missing, hidden or not interactable.
    /// </summary>
    public static bool ClickUI(string path)
    {
        Transform t = Find(Mgr.uiMgr.GetRoot(), path);
        bool done = t != null && EventSystem.Tap(t.gameObject);
        EngineLoop.Step();
        return done;
    }

    public static void PressKey(KeyCode key)
    {
        Input.PressKey(key);
        EngineLoop.Step();
    }

    /// <summary>
    /// The object at a path of names below from; "Name[2]" is the second of the siblings so named.
    /// </summary>
    public static Transform Find(Transform from, string path)
    {
        foreach (string part in path.Split(new[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries))
        {
            int open = part.IndexOf('[');
            string name = open < 0 ? part : part.Substring(0, open);
            int place = open < 0 ? 1 : int.Parse(part.Substring(open + 1, part.Length - open - 2));
            from = from.Cast<Transform>().Where(c => c.name == name).Skip(place - 1).FirstOrDefault();
            if (from == null)
            {
                return null;
            }
        }
        return from;
    }

    /// <summary>
    /// The open panels, bottom to top.
    /// </summary>
    public static List<Transform> OpenPanels()
    {
        var list = new List<Transform>();
        foreach (Transform t in Mgr.uiMgr.GetRoot())
        {
            if (t.gameObject.activeSelf && t.name != "Mask" && t.name != "UICamera")
            {
                list.Add(t);
            }
        }
        return list;
    }

    /// <summary>
    /// The texts a panel shows.
    /// </summary>
    public static List<string> Texts(Transform panel)
    {
        return panel.gameObject.GetComponentsInChildren<Text>().Where(x => x.text.Length > 0).Select(x => x.text).ToList();
    }

    /// <summary>
    /// The buttons a player can press now in the open panels, by path from the UI root.
    /// </summary>
    public static List<string> Buttons()
    {
        return OpenPanels().SelectMany(p => p.gameObject.GetComponentsInChildren<Button>()).Where(b => b.interactable)
            .Select(b => PathOf(b.transform)).ToList();
    }

    /// <summary>
    /// The path from the UI root; a name its siblings share gets its place among them ("Item[2]").
    /// </summary>
    public static string PathOf(Transform t)
    {
        string path = null;
        for (; t != null && t != Mgr.uiMgr.GetRoot(); t = t.parent)
        {
            string name = t.name;
            List<Transform> same = t.parent == null ? new List<Transform>() : t.parent.Cast<Transform>().Where(c => c.name == name).ToList();
            if (same.Count > 1)
            {
                name += "[" + (same.IndexOf(t) + 1) + "]";
            }
            path = path == null ? name : name + "/" + path;
        }
        return path;
    }

    /// <summary>
    /// What a player sees: coins, diamonds, each open shop's stock and queue, people in town, open
    /// panels and the texts of each.
    /// </summary>
    public static string Describe()
    {
        var sb = new StringBuilder();
        sb.AppendLine("time " + Time.time.ToString("0.0") + "s  coins " + SaveStatic.GetCoin() + "  diamonds " + SaveStatic.GetDiamond());
        TownCom town = Object.FindObjectOfType<TownCom>();
        if (town != null && town.isInited)
        {
            foreach (ShopModel s in SaveStatic.GetUnlockedShopModels())
            {
                sb.AppendLine("shop " + s.GetId() + " lv " + s.GetCurrentLv() + "  stock " + s.GetStock() + "  queue " + s.GetCurrentQueueNum());
            }
            sb.AppendLine("people in town " + town.GetActivePersonNum());
        }
        List<Transform> panels = OpenPanels();
        sb.AppendLine("panels: " + string.Join(", ", panels.Select(p => p.name)));
        foreach (Transform p in panels)
        {
            sb.AppendLine("texts " + p.name + ": " + string.Join(" | ", Texts(p)));
        }
        return sb.ToString();
    }
}
