/// <summary>
/// The kinds of asset; each is a folder of its own under Resources.
/// </summary>
public enum eAssetType {
    Texture,
    Audio,
    Localization,
    Prefab,
    UI,
}
