/*
 * Names four user settings: background music, sound effect, language, vibrate.
 */
namespace Empty.vo;

public enum UserSettingData
{
    BgMusic,
    SoundEffect,
    Language,
    Vibrate
}
