/// <summary>
/// Six sound names; each member's ToString gives its text, for example ui_success.
/// </summary>
public enum SoundName
{
    bgm_main,
    ui_item,
    ui_notice,
    ui_alert,
    ui_success,
    ui_failed,
}
