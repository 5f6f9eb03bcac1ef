/*
 * Tests set fighters through the save keys AwaitPos and AtkPos, whose entries are levels per slot
 * with 0 for empty. They move fighters with TestGame.Drag between world (x, z) points of the slot
 * layout above, and read results from the show line. There, attack= and await= list each slot as
 * Ln or -. Coins, unlock level and the save file are then checked against the expected prices and
 * sales.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Buying, dragging, merging and recycling fighters, and the boosts and items that act on them.
/// Slots: attack x -6 -3 0 3 6 at z -3; waiting slots 0-4 at z -7, 5-9 at z -10.
/// </summary>
public class FighterTests
{
    [Fact]
    public void BuyingRaisesThePriceAndNeedsCoinsAndAPlace()
    {
        CommandRunner game = TestGame.StartPlayed();
        // One buy at the starting $100 leaves 2400 coins, puts an L1 in waiting slot 0 and raises
        // the price to $107.
        game.Run("click GamePanel/BtnBuy");
        game.Run("wait 1");
        string strShow = game.Run("show");
        Assert.Contains("money=2400", strShow);
        Assert.Contains("await=L1,-,", strShow);
        Assert.Contains("BtnBuy/Text=$107", strShow);

        game = TestGame.StartPlayed();
        // With only 50 coins the $100 buy is refused with a tip.
        PlayerData.Instance.pMoney = 50;
        game.Run("click GamePanel/BtnBuy");
        Assert.Contains("panel TipPanel: Text=金币不足！", game.Run("show"));

        // Ten entries fill every waiting slot, so the buy is refused and the 2500 coins stay.
        game = TestGame.StartPlayed("AwaitPos=1,2,1,2,1,2,1,2,1,2\n");
        game.Run("click GamePanel/BtnBuy");
        Assert.Contains("panel TipPanel: Text=没有位置了！", game.Run("show"));
        Assert.Equal(2500, PlayerData.Instance.pMoney);
    }

    [Fact]
    public void PriceAndPictureFollowANewBuyLevel()
    {
        CommandRunner game = TestGame.StartPlayed("pMoney=100000\npUnlockPlaneLevel=8\nAwaitPos=8,8\n");
        Assert.Contains("BtnBuy/Text=$3.0a", game.Run("show"));
        // Merging the L8s at waiting slots 0 and 1 makes an L9 in slot 1. That raises the unlock
        // level to 9 and the price from $3.0a to $9.3a.
        TestGame.Drag(game, -6, -7, -3, -7);
        game.Run("wait 4");
        Assert.Equal(9, PlayerData.Instance.pUnlockPlaneLevel);
        Assert.Contains("BtnBuy/Text=$9.3a", game.Run("show"));
        long lMoney = PlayerData.Instance.pMoney;

        game.Run("click GamePanel/BtnBuy");
        game.Run("wait 1");

        string strShow = game.Run("show");
        // At unlock level 9 a bought fighter is L3, placed in the free slot 0. It costs the 9300
        // shown before, and the button picture switches to the level-3 image.
        Assert.Contains("await=L3,L9,", strShow);
        Assert.Equal(lMoney - 9300, PlayerData.Instance.pMoney);
        Assert.Contains("BtnBuy/Text=$10.1a", strShow);
        RawImage image = UIManage.Instance.GetPanel("GamePanel").transform.Find("BtnBuy/MechaImage").GetComponent<RawImage>();
        Assert.Equal("UIImage/feiji3", image.texture.name);
    }

    [Fact]
    public void TwoMergesInOneHalfSecondKeepBothNewFighters()
    {
        CommandRunner game = TestGame.StartPlayed("AwaitPos=1,1,1,1\n");
        // The second merge starts before the first finishes. Each pair lands in the slot it was
        // dropped on, 0 and 2.
        TestGame.Drag(game, -3, -7, -6, -7);
        TestGame.Drag(game, 3, -7, 0, -7);
        game.Run("wait 2");
        Assert.Contains("await=L2,-,L2,-,", game.Run("show"));
    }

    [Fact]
    public void DragSnapsSwapsAndMergesIntoANewLevel()
    {
        CommandRunner game = TestGame.StartPlayed("AwaitPos=1,1\nAtkPos=0,2\n");
        // Waiting slot 8 is x 3, z -10; dropping on an empty slot just moves the fighter.
        TestGame.Drag(game, -6, -7, 3, -10);
        game.Run("wait 1");
        Assert.Contains("attack=-,L2,-,-,- await=-,L1,-,-,-,-,-,-,L1,-", game.Run("show"));

        // Dropping the L1 on an attack slot holding an L2 swaps the two instead of merging.
        TestGame.Drag(game, 3, -10, -3, -3);
        game.Run("wait 1");
        Assert.Contains("attack=-,L1,-,-,- await=-,L1,-,-,-,-,-,-,L2,-", game.Run("show"));

        // The L1 from attack slot 1 merges into the equal L1 at waiting slot 1, and the next drag
        // starts while that merge runs.
        TestGame.Drag(game, -3, -3, -3, -7);
        // A press on a merging fighter picks nothing up: it cannot be recycled out of the merge.
        TestGame.Drag(game, -3, -7, 0, -14);
        game.Run("wait 1");
        string strShow = game.Run("show");
        Assert.DoesNotContain("RecyclePanel", strShow);
        Assert.Contains("attack=-,-,-,-,- await=-,L2,-,-,-,-,-,-,L2,-", strShow);
        // The merge reaches a level never made before, so the level-2 unlock panel shows and
        // pUnlockPlaneLevel becomes 2.
        Assert.Contains("panel UnlockPanel: NameText=等级2", strShow);
        Assert.Equal(2, PlayerData.Instance.pUnlockPlaneLevel);
        // Losing focus writes the save file, whose AwaitPos lists levels by slot with 0 for empty.
        game.Run("focus off");
        Assert.Contains("AwaitPos=0,2,0,0,0,0,0,0,2", System.IO.File.ReadAllText(TestGame.SaveFile));
    }

    [Fact]
    public void RecycledFighterIsSold()
    {
        CommandRunner game = TestGame.StartPlayed("AwaitPos=2\n");
        // Dropping at (0, -14) offers the fighter for recycling. An L2 sells for $1.5a, so
        // confirming gives 2500 + 1500 = 4000 and empties its slot.
        TestGame.Drag(game, -6, -7, 0, -14);
        game.Run("wait 1");
        Assert.Contains("panel RecyclePanel: BG1/TextMoney=$1.5a", game.Run("show"));

        game.Run("click RecyclePanel/BG1/BtnSure");
        game.Run("wait 1");

        string strShow = game.Run("show");
        Assert.Contains("money=4000", strShow);
        Assert.Contains("await=-,-,", strShow);
        Assert.Equal(0, PlayerCreateMgr.Instance.CheckLeisure());
    }

    [Fact]
    public void AdsGiveTheBoostsForTwoMinutes()
    {
        CommandRunner game = TestGame.StartPlayed("AwaitPos=1,1\npUnlockPlaneLevel=2\n");
        // Both boosts are rewarded ads. The stub sends 1007, the reward code and 1008 at once, so
        // no ad backdrop is left open.
        game.Run("click GamePanel/BtnFireRate");
        game.Run("click GamePanel/BtnAuto");
        Assert.DoesNotContain("panel AdvBGPanel", game.Run("show"));
        game.Run("wait 1.5");

        string strShow = game.Run("show");
        Assert.Contains("fireRate=True auto=True", strShow);
        // After 1.5 s the 120 s timer shows 118.5 s, cut to 1:58. In that time the auto boost has
        // merged the two L1s into slot 1.
        Assert.Contains("BtnFireRate/Text=1:58", strShow);
        Assert.Contains("await=-,L2,", strShow);

        // A further 119 s makes 120.5 s, past the two minutes, so both boosts are off.
        game.Run("wait 119");
        Assert.Contains("fireRate=False auto=False", game.Run("show"));
    }

    [Fact]
    public void RewardBoxOpensIntoAFighter()
    {
        CommandRunner game = TestGame.StartPlayed("pUnlockPlaneLevel=9\n");
        // A reward box appears within 21 s. Tapping it at waiting slot 0 opens it into an L3, the
        // same level a buy gives at unlock 9.
        game.Run("wait 21");
        Assert.Contains("boxes=1", game.Run("show"));

        game.Run("press -6 -7");
        game.Run("release");

        string strShow = game.Run("show");
        Assert.Contains("boxes=0", strShow);
        Assert.Contains("await=L3,", strShow);
    }

    [Fact]
    public void UfoWeakensTheFightersUntilTappedDown()
    {
        CommandRunner game = TestGame.StartPlayed("pGuideUFO=1\nAtkPos=0,0,1\n");
        // Waits in 1 s steps, up to 190, until a UFO has lowered the fighters' attack.
        for (int i = 0; i < 190 && !GlobalMgr.Instance.pSubAttack; i++)
        {
            game.Run("wait 1");
        }
        string strShow = game.Run("show");
        Assert.Contains("ufo=yes", strShow);
        Assert.Contains("panel GuidePanel: Text=飞行物会造成机甲战斗力下降！连续点击破坏飞行物！", strShow);
        // pGuideUFO=1 lets the UFO hint show; tapping it clears the flag to 0.
        game.Run("click GuidePanel/GuideUFO");
        Assert.Equal(0, PlayerData.Instance.pGuideUFO);

        game.Run("wait 1");
        Transform fighter = EngineHost.FindAll<PlayerCompound>()[0].transform;
        Assert.True(fighter.Find("ES_debuff(Clone)").gameObject.activeSelf);

        for (int i = 0; i < 15; i++)
        {
            // The UFO's position is read again before each of the 15 taps. Bringing it down lifts
            // the weakening and hides the debuff child.
            Vector3 pos = EngineHost.FindAll<UFOItem>()[0].transform.position;
            game.Run("press " + pos.x + " " + pos.z);
            game.Run("release");
        }
        game.Run("wait 1");

        Assert.Contains("ufo=no", game.Run("show"));
        Assert.False(GlobalMgr.Instance.pSubAttack);
        Assert.False(fighter.Find("ES_debuff(Clone)").gameObject.activeSelf);
    }
}
