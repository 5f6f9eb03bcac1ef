using UnityEngine;

/// <summary>
/// This global enum is separate from UIButton.AudioType, which shares the same name.
/// </summary>
public enum AudioType
{
    BgMusic,//背景音乐
    Sound,//音效
}
