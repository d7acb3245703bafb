// A stand-in for the TapTap store plugin (its anti-addiction check and reward ads), which is an
// ad and sign-in service and is not rebuilt here. It grants nothing: the check always answers
// that the player did not pass, and an ad always answers that it was not watched.
using Godot;

public partial class GodotTapTap : GodotObject
{
    private static GodotTapTap _instance;

    public static GodotTapTap Instance => _instance ??= new GodotTapTap();

    /// <summary>
    /// The answer of QuickCheck: 500 means passed.
    /// </summary>
    [Signal]
    public delegate void OnAntiAddictionCallackEventHandler(int code);

    /// <summary>
    /// The answer of ShowRewardVideoAd: 205 means the reward is earned.
    /// </summary>
    [Signal]
    public delegate void OnRewardVideoAdCallbackEventHandler(int code);

    /// <summary>
    /// No check can be made here: answers with a code that is not a pass.
    /// </summary>
    public void QuickCheck(string userId)
    {
        EmitSignal(SignalName.OnAntiAddictionCallack, -1);
    }

    public void InitAd(long appId, string appName, string appKey)
    {
    }

    public void InitRewardVideoAd(int spaceId, string rewardName, string extraInfo, string userId)
    {
    }

    /// <summary>
    /// No ad can be shown here: answers with a code that earns no reward.
    /// </summary>
    public void ShowRewardVideoAd()
    {
        EmitSignal(SignalName.OnRewardVideoAdCallback, -1);
    }

    public void AntiExti()
    {
    }
}
