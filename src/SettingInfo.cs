             
/// <summary>
/// Saved settings flags. InitDefault enables vibration, sound, music and privacy and disables
/// perspective.
/// </summary>
public class SettingInfo : BaseSaveInfo
{
    public bool vibrate;
    public bool sound;
    public bool bgm;
    public bool perspective;

    public override void InitDefault()
    {
        vibrate = true;
        sound = true;
        bgm = true;
        perspective = false;
        privacy = true;
    }

    public bool privacy = true;
}
