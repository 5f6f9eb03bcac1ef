// Stand-in for the platform bridge SystemCaller (the phone's ad network and quit handling). Plain:
// a rewarded ad is watched at once, and its results reach "UICommunicator" as the device would send
// them. It keeps no state, so any number of instances behave alike.
using UnityEngine;

/// <summary>The game's bridge to the phone: ads and quitting.</summary>
public class SystemCaller
{
    public static SystemCaller Instance { get; } = new SystemCaller();

    #region ads

    /// <summary>1: ad buttons are shown.</summary>
    public int IsShowAdvBtn() => 1;

    /// <summary>1: a rewarded ad is available.</summary>
    public int IsAdvCallBack() => 1;

    /// <summary>
    /// Plays a rewarded ad that is watched at once: "1007" (ad opened), then _code (reward), then
    /// "1008" (ad closed) go to UICommunicator.ADCallBack.
    /// </summary>
    public void ShowAdvCallBack(string _code)
    {
        GameObject receiver = GameObject.Find("UICommunicator");
        if (receiver == null)
        {
            Debug.LogWarning("SystemCaller: no UICommunicator to receive the ad result " + _code);
            return;
        }
        receiver.SendMessage("ADCallBack", "1007");
        receiver.SendMessage("ADCallBack", _code);
        receiver.SendMessage("ADCallBack", "1008");
    }

    /// <summary>0: no interstitial ad is available.</summary>
    public int IsAdvTableScreen() => 0;

    /// <summary>Shows no interstitial ad.</summary>
    public void ShowAdvTableScreen(string _code) { }

    /// <summary>Nothing to close: no ad is open.</summary>
    public void AdvPanelCloseCallBack(string _code) { }

    #endregion

    #region quit

    /// <summary>0: the game shows its own exit dialog.</summary>
    public int QuitGameCtr() => 0;

    public void QuitGame() => Application.Quit();

    #endregion
}
