using System.IO;
using UnityEngine;

/// <summary>
/// The host program's part: the scenes the game loads by name, built here since engine scenes
/// are not files, and the first scene's object that starts the game.
/// </summary>
public static class HostScenes
{
    public static readonly string[] Towns = { "Town1", "Town2", "Town3", "Town4" };

    /// <summary>
    /// Registers the game scene and every town scene (one town view, Town.prefab, serves all).
    /// </summary>
    public static void Register()
    {
        EngineLoop.RegisterScene("S1_GameScene", () => new GameObject("S1_GameScene").AddComponent<S1_GameScene>());
        foreach (string town in Towns)
        {
            EngineLoop.RegisterScene(town, () => BuildTown());
        }
    }

    private static GameObject townView;

    public static GameObject BuildTown()
    {
        if (townView == null)
        {
            townView = Resources.LoadView(Path.Combine(Application.projectRoot, "examples", "Host", "Town.prefab"));
        }
        GameObject town = Object.Instantiate(townView);
        town.name = "Root";
        return town;
    }

    /// <summary>
    /// The first scene: its one object starts the managers, then loads the town.
    /// </summary>
    public static void Start()
    {
        Register();
        new GameObject("S0_InitScene").AddComponent<S0_InitScene>();
    }
}
