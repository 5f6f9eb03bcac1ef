/*
 * Each test starts a played game through TestGame and drives it with CommandRunner text commands:
 * wait, press, release, click and show. It then checks PlayerData, the panels, or the objects
 * EngineHost finds. Press takes world x and z on the field, as the UFO taps in FighterTests also
 * show, so a fighter's aim can be checked against the slot layout listed there.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Enemies, bullets, hand aim and the stored income of enemies that reach the base.
/// </summary>
public class CombatTests
{
    [Fact]
    public void HitsGiveExpAndKillsPayCoinsAndStarsADiamond()
    {
        // AtkPos=0,0,5 puts a level-5 fighter in the middle attack slot (x 0, z -3). A played
        // start holds 2500 coins, as the refused buy in FighterTests shows, so any rise comes from
        // hits and kills.
        CommandRunner game = TestGame.StartPlayed("AtkPos=0,0,5\n");
        game.Run("wait 10");
        Assert.True(PlayerData.Instance.pMoney > 2500);
        Assert.True(PlayerData.Instance.pExp > 0);

        foreach (Ai ai in EngineHost.FindAll<Ai>())
        {
            // Every live enemy is re-initialised as the Star type, so the next kills are the
            // diamond-paying kind.
            ai.Init(4, Ai.AiType.Star);
        }
        int iDiamond = PlayerData.Instance.pDiamond;
        game.Run("wait 3");

        Assert.True(PlayerData.Instance.pDiamond > iDiamond);
    }

    [Fact]
    public void BulletBouncesOffAWall()
    {
        CommandRunner game = TestGame.StartPlayed();
        BulletCreateMgr.Instance.CreateBullet(1, new Vector3(7, 0.5f, -2), new Vector3(0, 45, 0), 1);
        PlayerBullet bullet = EngineHost.FindAll<PlayerBullet>()[0];

        game.Run("wait 0.2");

        // Yaw 45 turning to 315 means the x part of the heading flipped sign while the z part kept
        // it, and x stays below 8.5.
        Assert.Equal(315, bullet.transform.eulerAngles.y, 3);
        Assert.True(bullet.transform.position.x < 8.5f);
    }

    [Fact]
    public void EnemiesAtTheBaseGoIntoStoredIncomeCollectedUpToTheCap()
    {
        CommandRunner game = TestGame.StartPlayed("pSaveGetMoney=5000\n");
        Assert.Contains("enemies=", game.Run("show"));
        game.Run("wait 15");
        Assert.True(PlayerData.Instance.pSaveGetMoney > 5000);

        game.Run("click GamePanel/BtnAdv");
        // The panel offers $800 even though more than 5000 is stored. Collecting pays exactly
        // that, 2500 + 800 = 3300, and empties the store to 0.
        Assert.Contains("panel GetMoneyPanel: BG1/TextMoney=$800", game.Run("show"));
        game.Run("click GetMoneyPanel/BG1/Btn");

        Assert.Equal(3300, PlayerData.Instance.pMoney);
        Assert.Equal(0, PlayerData.Instance.pSaveGetMoney);
    }

    [Fact]
    public void FirstStoredIncomeShowsTheCollectHint()
    {
        // pGuideGetMoney=1 lets the collect hint show. After the free collect of the 100 stored
        // (2500 + 100 = 2600), the flag drops to 0 and the hint panel closes.
        CommandRunner game = TestGame.StartPlayed("pGuideGetMoney=1\npSaveGetMoney=100\n");
        game.Run("wait 0.1");
        Assert.Contains("panel GuidePanel: Text=打不过的砖块会被回收，钱不够记得来看看", game.Run("show"));

        game.Run("click GamePanel/BtnAdv");
        game.Run("click GetMoneyPanel/BG1/BtnFree");

        Assert.Equal(2600, PlayerData.Instance.pMoney);
        Assert.Equal(0, PlayerData.Instance.pGuideGetMoney);
        Assert.DoesNotContain("panel GuidePanel", game.Run("show"));
    }

    [Fact]
    public void WarningShowsWhileAnEnemyIsNearTheBase()
    {
        CommandRunner game = TestGame.StartPlayed();
        GameObject warning = UIManage.Instance.GetPanel("GamePanel").transform.Find("EUI_warning").gameObject;
        Assert.False(warning.activeSelf);

        game.Run("wait 7");

        Assert.True(warning.activeSelf);
    }

    [Fact]
    public void HeldFingerOnTheFieldAimsTheFighters()
    {
        CommandRunner game = TestGame.StartPlayed("AtkPos=0,0,1\n");
        game.Run("press 6 10");
        game.Run("wait 2");

        Assert.True((bool)PlayerCreateMgr.Instance.GetHandAtkData()[0]);
        Assert.True(UIManage.Instance.GetPanel("GamePanel").transform.Find("AimImage").gameObject.activeSelf);
        // The fighter sits at (0, -3) and the finger at (6, 10), so its yaw is atan2(6, 13) ≈
        // 24.78°. This is compared at zero decimal places.
        Assert.Equal(24.8f, EngineHost.FindAll<PlayerCompound>()[0].transform.eulerAngles.y, 0);

        game.Run("release");
        Assert.False((bool)PlayerCreateMgr.Instance.GetHandAtkData()[0]);
    }
}
