/*
 * The rank test plays the career panel through CommandRunner clicks. The ice tests skip the game:
 * they build bare objects on a reset EngineHost and step frames by hand to watch movement and wall
 * turns.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rank screen, and the ice prototypes that no scene uses yet.
/// </summary>
public class RankAndIceTests
{
    [Fact]
    public void RankPromotesPaysItsAwardOnceOrTwiceAndDemotes()
    {
        // 100 exp is enough for rank 1, whose award is +1 diamond, and promoting takes the exp
        // down to 0.
        CommandRunner game = TestGame.StartPlayed("pExp=100\n");
        game.Run("click GamePanel/BtnGrading");
        game.Run("wait 0.1");
        game.Run("click CareerPanel/BG1/BtnUpgrade");
        Assert.Contains("UpLevelParent/BG/Text3=+1", game.Run("show"));
        game.Run("click CareerPanel/UpLevelParent/BG/BtnGet");
        Assert.Equal(1, PlayerData.Instance.pGrading);
        Assert.Equal(1, PlayerData.Instance.pDiamond);
        Assert.Equal(0, PlayerData.Instance.pExp);

        GlobalMgr.Instance.AddExp(1000);
        // Adding 1000 at rank 1 leaves only 200 stored.
        Assert.Equal(200, PlayerData.Instance.pExp);
        game.Run("click CareerPanel/BG1/BtnIcon");
        Assert.Contains("UpLevelSureParent/BG/TextAtk2=8", game.Run("show"));
        game.Run("click CareerPanel/UpLevelSureParent/BG/BtnUp");
        // BtnDoubleGet pays the award twice, so diamonds rise from 1 to 5.
        game.Run("click CareerPanel/UpLevelParent/BG/BtnDoubleGet");
        Assert.Equal(2, PlayerData.Instance.pGrading);
        Assert.Equal(5, PlayerData.Instance.pDiamond);
        game.Run("wait 0.1");
        Assert.Contains("BG1/BtnIcon/Text=下士", game.Run("show"));

        game.Run("click CareerPanel/BG1/BtnIcon");
        // BtnDown in the same dialog steps the rank back from 2 to 1.
        game.Run("click CareerPanel/UpLevelSureParent/BG/BtnDown");
        Assert.Equal(1, PlayerData.Instance.pGrading);

        // Rank 11 is the last: its upgrade button is gone.
        PlayerData.Instance.pGrading = 10;
        // 102400 exp lets one upgrade click promote rank 10 to 11.
        GlobalMgr.Instance.AddExp(102400);
        game.Run("wait 0.1");
        game.Run("click CareerPanel/BG1/BtnUpgrade");
        game.Run("wait 0.1");
        Assert.Contains("BtnUpgrade is not showing", game.Run("click CareerPanel/BG1/BtnUpgrade"));
        Assert.Equal(11, PlayerData.Instance.pGrading);
    }

    [Fact]
    public void IcePlayerSlidesTowardItsDirectionAndSlowsWithoutInput()
    {
        EngineHost.Reset();
        IcePlayer player = CreateBody("IcePlayer").AddComponent<IcePlayer>();
        for (int i = 0; i < 120; i++)
        {
            // The direction is given anew on each of the 120 frames.
            player.SetDir(Vector3.forward);
            EngineHost.Frame();
        }
        float fZ = player.transform.position.z;
        Assert.True(fZ > 0);

        // With no more input, one step is measured now and another 61 frames later. The later step
        // is still forward but shorter, so the body keeps sliding while it slows.
        EngineHost.Frame();
        float fStep1 = player.transform.position.z - fZ;
        for (int i = 0; i < 60; i++)
        {
            EngineHost.Frame();
        }
        float fZ2 = player.transform.position.z;
        EngineHost.Frame();
        float fStep2 = player.transform.position.z - fZ2;

        Assert.True(fStep2 > 0 && fStep2 < fStep1);
    }

    [Fact]
    public void IcePlayerAiClosesInOnItsTarget()
    {
        EngineHost.Reset();
        Transform target = new GameObject("Target").transform;
        target.position = new Vector3(5, 0, 5);
        GameObject body = CreateBody("IcePlayerAi");
        // The target is set while the body is inactive, so it is already in place when the
        // component runs on activation.
        body.SetActive(false);
        body.AddComponent<IcePlayerAi>().m_target = target;
        body.SetActive(true);

        for (int i = 0; i < 180; i++)
        {
            EngineHost.Frame();
        }

        // The body starts at the origin, about 7.07 from (5, 0, 5), and must end at least 0.5
        // closer.
        Assert.True(Vector3.Distance(body.transform.position, target.position) < Vector3.Distance(Vector3.zero, target.position) - 0.5f);
    }

    [Fact]
    public void IceBallTurnsAtAWall()
    {
        EngineHost.Reset();
        GameObject wall = new GameObject("Wall");
        wall.layer = 10;
        wall.transform.position = new Vector3(5, 0, 0);
        BoxCollider box = wall.AddComponent<BoxCollider>();
        // The box is centred at x 5 and is 1 wide, so it spans x 4.5 to 5.5.
        box.size = new Vector3(1, 2, 20);
        box.isTrigger = true;

        GameObject ball = CreateBody("IceBall");
        ball.transform.position = new Vector3(0.28f, 0, 0);
        ball.transform.eulerAngles = new Vector3(0, 45, 0);
        ball.AddComponent<IceBall>();
        for (int i = 0; i < 30; i++)
        {
            EngineHost.Frame();
        }

        // From yaw 45 at x 0.28, the ball turns to 315 with the x part of its heading reversed,
        // and stays short of the face at 4.5.
        Assert.Equal(315, ball.transform.eulerAngles.y, 3);
        Assert.True(ball.transform.position.x < 4.5f);
    }

    /// <summary>
    /// A body the ice scripts move: CharacterController and a child "Model".
    /// </summary>
    private static GameObject CreateBody(string _name)
    {
        GameObject body = new GameObject(_name);
        body.AddComponent<CharacterController>().size = new Vector3(0.3f, 0.3f, 0.3f);
        // SetParent keeps world values, so Model sits at the body's origin.
        new GameObject("Model").transform.SetParent(body.transform);
        return body;
    }
}
