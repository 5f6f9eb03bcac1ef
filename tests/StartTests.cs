/*
 * Tests begin in one of three ways: from a new save with TestGame.Start, from TestGame.Played text
 * with extra save keys appended, or with StartPlayed. They then check the show line, PlayerData
 * and the written save file. The date tests build ZeroDate from the local clock one day back, so
 * they hold on any day.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Start-up, the tutorial, saving and the dialogs around the game screen.
/// </summary>
public class StartTests
{
    [Fact]
    public void NewSaveReachesTheGameScreenWithTheFirstHint()
    {
        // A new save starts at 500 coins, rank 0 and guide step 0 with guideFinish 1. It opens on
        // the buy hint with background music playing.
        string strShow = TestGame.Start().Run("show");

        Assert.Contains("money=500 diamond=0 grading=0 exp=0 unlock=1 guide=0 guideFinish=1", strShow);
        Assert.Contains("panel GamePanel: BtnBuy/Text=$100", strShow);
        Assert.Contains("panel GuidePanel: Text=点击快捷购买机甲", strShow);
        Assert.True(SEHAudioManager.Instance.IsAudioPlaying("BGM"));
    }

    [Fact]
    public void TutorialRunsItsStepsInOrder()
    {
        CommandRunner game = TestGame.Start();
        game.Run("click GamePanel/BtnBuy");
        game.Run("wait 1");
        game.Run("click GamePanel/BtnBuy");
        game.Run("wait 1");
        // Two buys give two L1s, which brings the merge hint.
        Assert.Contains("Text=同等级的机甲可合成", game.Run("show"));

        TestGame.Drag(game, -6, -7, -3, -7);
        game.Run("wait 4");
        // Merging them moves the tutorial on to dragging a fighter into battle.
        Assert.Contains("Text=拖动机甲到战斗区域", game.Run("show"));

        TestGame.Drag(game, -3, -7, -3, -3);
        game.Run("wait 1");
        // Placing the fighter on the attack row reaches guide step 3 and leaves the game running.
        Assert.Equal(3, PlayerData.Instance.pGuide);
        Assert.False(GlobalMgr.Instance.pStopGame);

        game.Run("wait 6");
        Assert.Contains("panel SignInPanel", game.Run("show"));
        game.Run("click SignInPanel/BG1/BtnGet");
        game.Run("click SignInPanel/BG1/BtnReturn");
        // Collecting and closing the sign-in advances the guide to step 5.
        Assert.Equal(5, PlayerData.Instance.pGuide);

        game.Run("wait 6");
        Assert.Contains("Text=自动瞄准打不过？试试手动瞄准", game.Run("show"));
        // Tapping the hand-aim hint moves to step 7, and 40 s of play then reaches step 8.
        game.Run("click GuidePanel/Guide6");
        Assert.Equal(7, PlayerData.Instance.pGuide);

        game.Run("wait 40");
        Assert.Equal(8, PlayerData.Instance.pGuide);
        game.Run("click GamePanel/BtnGrading");
        game.Run("click CareerPanel/BG1/BtnUpgrade");

        // Promoting from the career panel ends on rank 1, guide 9 and guideFinish 0. Unlock 2
        // comes from the tutorial merge.
        Assert.Contains("grading=1 exp=0 unlock=2 guide=9 guideFinish=0", game.Run("show"));
    }

    [Fact]
    public void FightersAreSavedOnFocusLossAndQuitAndRestored()
    {
        CommandRunner game = TestGame.StartPlayed("AwaitPos=1,2\n");
        // The L2 moves from waiting slot 1 to attack slot 3 (x 3) and is saved as the fourth
        // AtkPos entry on focus loss.
        TestGame.Drag(game, -3, -7, 3, -3);
        game.Run("wait 1");
        game.Run("focus off");
        Assert.Contains("AtkPos=0,0,0,2", System.IO.File.ReadAllText(TestGame.SaveFile));

        // The buy fills the freed slot with an L1. Quitting saves that too, and a restart from the
        // saved text restores both rows.
        game.Run("click GamePanel/BtnBuy");
        game.Run("quit");
        string strSave = System.IO.File.ReadAllText(TestGame.SaveFile);

        string strShow = TestGame.Start(strSave).Run("show");
        Assert.Contains("attack=-,-,-,L2,- await=L1,L1,-,-,-,-,-,-,-,-", strShow);
    }

    [Fact]
    public void DayChangeOffersTheSignInAndRestartsAFullTable()
    {
        // A ZeroDate one day back makes this start a new day. At pLogin 6 the seven-day table
        // restarts: pLogin resets to -1 and the sign-in is offered.
        string strYesterday = "ZeroDate=" + System.DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + "\n";
        TestGame.Start(TestGame.Played + strYesterday + "pLogin=6\n");
        Assert.Equal(1, PlayerData.Instance.pShowSignIn);
        Assert.Equal(-1, PlayerData.Instance.pLogin);

        // Without the old date it is the same day, so nothing is offered and pLogin keeps 3.
        TestGame.Start(TestGame.Played + "pLogin=3\n");
        Assert.Equal(0, PlayerData.Instance.pShowSignIn);
        Assert.Equal(3, PlayerData.Instance.pLogin);
    }

    [Fact]
    public void SignInPaysTheDayOfTheSevenDayTable()
    {
        string strYesterday = "ZeroDate=" + System.DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + "\n";
        CommandRunner game = TestGame.StartPlayed(strYesterday + "pLogin=5\n");
        Assert.Contains("panel SignInPanel", game.Run("show"));

        // Day 6 pays 40 diamonds from none, moves pLogin to 6, clears the offer and shows
        // BG1/Text.
        game.Run("click SignInPanel/BG1/BtnGet");

        Assert.Equal(6, PlayerData.Instance.pLogin);
        Assert.Equal(40, PlayerData.Instance.pDiamond);
        Assert.Equal(0, PlayerData.Instance.pShowSignIn);
        Assert.True(UIManage.Instance.GetPanel("SignInPanel").transform.Find("BG1/Text").gameObject.activeSelf);
    }

    [Fact]
    public void OfflineRewardPaysOnceTwiceForDiamondsOrThriceForAnAd()
    {
        CommandRunner game = TestGame.Start(TestGame.Played);
        // The offline reward is 2.0a, 2000 coins on top of 500, and closing the panel pays it
        // once: 2500.
        Assert.Contains("BG1/TextMoney=2.0a", game.Run("show"));
        game.Run("click OffLinePanel/BG1/BtnReturn");
        Assert.Equal(2500, PlayerData.Instance.pMoney);

        game = TestGame.Start(TestGame.Played);
        game.Run("click OffLinePanel/BG1/BtnGet2");
        // Doubling costs diamonds; with none it is refused and pays nothing.
        Assert.Contains("panel TipPanel: Text=星星不足！", game.Run("show"));
        Assert.Equal(500, PlayerData.Instance.pMoney);

        game = TestGame.Start(TestGame.Played + "pDiamond=6\n");
        game.Run("click OffLinePanel/BG1/BtnGet2");
        // With 6 diamonds the double pays 500 + 2·2000 = 4500 and spends all 6.
        Assert.Equal(4500, PlayerData.Instance.pMoney);
        Assert.Equal(0, PlayerData.Instance.pDiamond);

        game = TestGame.Start(TestGame.Played);
        game.Run("click OffLinePanel/BG1/BtnGet3");
        // The ad choice pays triple, 500 + 3·2000 = 6500, because the stub ad rewards at once. It
        // also closes the panel.
        Assert.Equal(6500, PlayerData.Instance.pMoney);
        Assert.DoesNotContain("panel OffLinePanel", game.Run("show"));
    }

    [Fact]
    public void SettingsShopAndAdBackdropOpenAndClose()
    {
        CommandRunner game = TestGame.StartPlayed();
        game.Run("click GamePanel/SettingParent/BtnSetting");
        Assert.Contains("panel SettingPanel", game.Run("show"));
        // Settings and shop pause the game while open and resume it on return.
        Assert.True(GlobalMgr.Instance.pStopGame);
        game.Run("click SettingPanel/BG1/BtnReturn");
        Assert.DoesNotContain("panel SettingPanel", game.Run("show"));
        Assert.False(GlobalMgr.Instance.pStopGame);

        game.Run("click GamePanel/BtnShop");
        Transform shop = UIManage.Instance.GetPanel("ShopPanel").transform;
        Assert.True(shop.Find("BG1/PrerogView").gameObject.activeSelf);
        game.Run("click ShopPanel/BG1/BtnChange1");
        Assert.True(shop.Find("BG1/MechaView").gameObject.activeSelf);
        Assert.False(shop.Find("BG1/PrerogView").gameObject.activeSelf);
        game.Run("click ShopPanel/BG1/BtnReturn");
        Assert.False(GlobalMgr.Instance.pStopGame);

        // Ad code 1007 on its own opens the ad backdrop, and its return button closes it.
        GameObject.Find("UICommunicator").SendMessage("ADCallBack", "1007");
        Assert.Contains("panel AdvBGPanel", game.Run("show"));
        game.Run("click AdvBGPanel/BtnReturn");
        Assert.DoesNotContain("panel AdvBGPanel", game.Run("show"));
    }

    [Fact]
    public void BackKeyOpensTheQuitDialogWhichSavesAndQuits()
    {
        CommandRunner game = TestGame.StartPlayed("AwaitPos=3\n");
        // The stub's QuitGameCtr returns 0, so the game opens its own exit dialog and pauses.
        game.Run("key escape");
        Assert.Contains("panel ExitPanel", game.Run("show"));
        Assert.True(GlobalMgr.Instance.pStopGame);
        game.Run("click ExitPanel/BG1/BtnReturn");
        Assert.False(GlobalMgr.Instance.pStopGame);

        game.Run("key escape");
        // Confirming saves and quits, so the L3 in waiting slot 0 is in the file.
        game.Run("click ExitPanel/BG1/BtnYes");

        Assert.True(game.pIsQuit);
        Assert.Contains("AwaitPos=3", System.IO.File.ReadAllText(TestGame.SaveFile));
    }
}
