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
    /// A finger on the scene object at that path (e.g. "Root/Logic/Bakery"); false if none.
    /// </summary>
    public static bool TapScene(string path)
    {
        GameObject go = GameObject.Find(path);
        if (go == null || Camera.main == null)
        {
            return false;
        }
        TapWorld(go.transform.position);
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
        Transform t = Mgr.uiMgr.GetRoot().Find(path);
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
    /// The open panels, bottom to top.
    /// </summary>
    public static List<string> OpenPanels()
    {
        var list = new List<string>();
        foreach (Transform t in Mgr.uiMgr.GetRoot())
        {
            if (t.gameObject.activeSelf && t.name != "Mask" && t.name != "UICamera")
            {
                list.Add(t.name);
            }
        }
        return list;
    }

    /// <summary>
    /// The panel on top, or null when none is open.
    /// </summary>
    private static Transform TopPanel()
    {
        List<string> panels = OpenPanels();
        return panels.Count == 0 ? null : Mgr.uiMgr.GetRoot().Find(panels[panels.Count - 1]);
    }

    /// <summary>
    /// The texts the top panel shows.
    /// </summary>
    public static List<string> TopTexts()
    {
        Transform top = TopPanel();
        if (top == null)
        {
            return new List<string>();
        }
        return top.gameObject.GetComponentsInChildren<Text>().Where(x => x.text.Length > 0).Select(x => x.text).ToList();
    }

    /// <summary>
    /// The buttons a player can press now in the top panel, by path from the UI root.
    /// </summary>
    public static List<string> Buttons()
    {
        var list = new List<string>();
        Transform top = TopPanel();
        if (top == null)
        {
            return list;
        }
        foreach (Button b in top.gameObject.GetComponentsInChildren<Button>())
        {
            if (b.interactable)
            {
                list.Add(PathOf(b.transform));
            }
        }
        return list;
    }

    public static string PathOf(Transform t)
    {
        string path = t.name;
        for (Transform p = t.parent; p != null && p != Mgr.uiMgr.GetRoot(); p = p.parent)
        {
            path = p.name + "/" + path;
        }
        return path;
    }

    /// <summary>
    /// What a player sees: coins, diamonds, each open shop's stock and queue, people in town, open
    /// panels and the top panel's texts.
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
        sb.AppendLine("panels: " + string.Join(", ", OpenPanels()));
        sb.AppendLine("texts: " + string.Join(" | ", TopTexts()));
        return sb.ToString();
    }
}
