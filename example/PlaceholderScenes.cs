// Stands in for the engine's scenes (blank placeholders): FlashScene, MainScene, GameScene.
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Stands in for the engine's scenes (blank placeholders): FlashScene, MainScene and GameScene with
/// only the objects, names, components, layers, transforms and Inspector links the scripts use.
/// There is no art, no lighting and no model: the field is a few boxes for the plain physics.
/// </summary>
public static class PlaceholderScenes
{
    #region public function

    public static void Register()
    {
        EngineHost.RegisterScene("FlashScene", BuildFlashScene);
        EngineHost.RegisterScene("MainScene", BuildMainScene);
        EngineHost.RegisterScene("GameScene", BuildGameScene);
    }

    #endregion

    #region scenes

    /// <summary>
    /// The splash: FlashPanel loads MainScene after two seconds.
    /// </summary>
    private static void BuildFlashScene()
    {
        Placeholder.Root<FlashPanel>("FlashPanel");
    }

    /// <summary>
    /// The scene's EventSystem (kept by LoadGame) and LoadGame, which loads the save, makes the UI
    /// and shows the loading screen that loads GameScene.
    /// </summary>
    private static void BuildMainScene()
    {
        Placeholder.Root<EventSystem>("EventSystem");
        Placeholder.Root<LoadGame>("LoadGame");
    }

    /// <summary>
    /// The field, seen from above (screen (x, y) = world (x, z)): fighters stand at z -3 (attack)
    /// and z -7 / -10 (waiting), the base line is z 0, enemies start at z 35 and walk toward -z,
    /// walls at x -9 and 9 bounce the bullets, the border at z 38 ends them.
    /// </summary>
    private static void BuildGameScene()
    {
        Placeholder.Root<Camera>("Camera");

        // SceneUI finds "SceneObject/UIParent" and its child UITextMoney.
        GameObject sceneObj = Placeholder.Obj("SceneObject");
        Placeholder.Label(sceneObj, "UIParent/UITextMoney", "0");
        Placeholder.Root<SceneUI>("SceneUI");

        Placeholder.Root<SceneManage>("SceneManage");

        // The field's colliders; m_endTrigger of SceneCreateAi is the end line.
        Transform endLine = BuildField();

        SceneCreatePlayer createPlayer = Placeholder.Root<SceneCreatePlayer>("SceneCreatePlayer");
        Transform playerTrans = createPlayer.transform;
        createPlayer.m_attatkTrans = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            createPlayer.m_attatkTrans[i] = Placeholder.Obj("AttackPos" + i, playerTrans, new Vector3(LaneX(i), 0, -3)).transform;
        }
        createPlayer.m_createTrans = new Transform[10];
        for (int i = 0; i < 10; i++)
        {
            float fZ = i < 5 ? -7 : -10;
            createPlayer.m_createTrans[i] = Placeholder.Obj("CreatePos" + i, playerTrans, new Vector3(LaneX(i % 5), 0, fZ)).transform;
        }
        createPlayer.m_playerParent = Placeholder.Obj("PlayerParent", playerTrans).transform;
        createPlayer.m_recyclePoint = Placeholder.Obj("RecyclePoint", playerTrans, new Vector3(0, 0, -14)).transform;

        SceneCreateAi createAi = Placeholder.Root<SceneCreateAi>("SceneCreateAi");
        createAi.m_createTrans = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            createAi.m_createTrans[i] = Placeholder.Obj("CreatePos" + i, createAi.transform, new Vector3(LaneX(i), 0.5f, 35)).transform;
        }
        createAi.m_aiParent = Placeholder.Obj("AiParent", createAi.transform).transform;
        createAi.m_endTrigger = endLine;

        Placeholder.Root<SceneCreateItem>("SceneCreateItem");
    }

    #endregion

    #region private function

    /// <summary>
    /// x of lane (or slot column) _index: -6, -3, 0, 3, 6.
    /// </summary>
    private static float LaneX(int _index)
    {
        return -6 + 3 * _index;
    }

    /// <summary>
    /// Walls, end line, border and the hand-aim area, all triggers on their layers. Returns the end
    /// line's transform.
    /// </summary>
    private static Transform BuildField()
    {
        Transform field = Placeholder.Obj("Field").transform;

        // Walls: x -9 and 9, z -12..40, 1 wide, 2 high.
        for (int i = 0; i < 2; i++)
        {
            GameObject wall = Placeholder.Obj(i == 0 ? "WallLeft" : "WallRight", field, new Vector3(i == 0 ? -9 : 9, 0.5f, 14));
            Placeholder.Box(wall, new Vector3(1, 2, 52), true, Placeholder.LAYER_WALL);
        }

        // The base line the enemies must not reach.
        GameObject endLine = Placeholder.Obj("EndLine", field, new Vector3(0, 0.5f, 0));
        Placeholder.Box(endLine, new Vector3(18, 2, 1), true, Placeholder.LAYER_END);

        // Far end: bullets touching it are gone. 2 deep, so a bullet (at most 0.875 a frame) cannot
        // pass it between two frames.
        GameObject border = Placeholder.Obj("Border", field, new Vector3(0, 0.5f, 38));
        Placeholder.Box(border, new Vector3(18, 2, 2), true, Placeholder.LAYER_BORDER);

        // Where a held finger aims the fighters: x -8..8, z 1..36, top at y 0.1.
        GameObject handAtk = Placeholder.Obj("HandAtk", field, new Vector3(0, -0.4f, 18.5f));
        Placeholder.Box(handAtk, new Vector3(16, 1, 35), true, Placeholder.LAYER_HANDATK);

        return endLine.transform;
    }

    #endregion
}
