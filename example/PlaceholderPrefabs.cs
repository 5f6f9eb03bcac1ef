// Stands in for the engine's world prefabs and the UI camera and EventSystem (blank placeholders).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Stands in for the engine's world prefabs under Resources (blank placeholders): the enemy, the
/// bullet, the effects, the reward box, the UFO, the fighters Player1..Player50, and the UI camera
/// and EventSystem. Each factory builds one fresh copy with only the children, components, layers
/// and Inspector links the scripts use.
/// </summary>
public static class PlaceholderPrefabs
{
    #region public parameter

    /// <summary>
    /// Effects the code loads from Prefabs/Effects/ (plain objects, no particles here).
    /// </summary>
    public static readonly string[] EFFECT_NAMES = { "ES_hit_no_die", "ES_component", "ES_debuff" };

    /// <summary>
    /// Fighter levels, each with its prefab Prefabs/Player/Player&lt;level&gt;.
    /// </summary>
    public const int PLAYER_LEVEL_COUNT = 50;

    #endregion

    #region public function

    public static void Register()
    {
        EngineHost.RegisterPrefab("UI/UICamera", BuildUICamera);
        EngineHost.RegisterPrefab("UI/EventSystem", () => Placeholder.Obj("EventSystem").AddComponent<EventSystem>().gameObject);

        EngineHost.RegisterPrefab("Prefabs/Ai/Ai", BuildAi);
        EngineHost.RegisterPrefab("Prefabs/Bullet/PlayerBullet", BuildBullet);
        foreach (string strName in EFFECT_NAMES)
        {
            EngineHost.RegisterPrefab("Prefabs/Effects/" + strName, () => Placeholder.Obj(strName));
        }
        EngineHost.RegisterPrefab("Prefabs/Item/UFOItem", BuildUFO);
        EngineHost.RegisterPrefab("Prefabs/Item/BoxItem1", BuildBox);
        for (int i = 1; i <= PLAYER_LEVEL_COUNT; i++)
        {
            string strName = "Player" + i;
            EngineHost.RegisterPrefab("Prefabs/Player/" + strName, () => BuildPlayer(strName));
        }
    }

    #endregion

    #region prefabs

    /// <summary>
    /// The UI camera; UIManage takes its first child as the Canvas the panels live under.
    /// </summary>
    private static GameObject BuildUICamera()
    {
        GameObject go = Placeholder.Root<Camera>("UICamera").gameObject;
        Placeholder.Root<Canvas>("Canvas", go.transform);
        return go;
    }

    /// <summary>
    /// An enemy block: two looks (common, star), its score label and hit effect; a 2.4 x 1 x 1 box
    /// on layer "AI" that the bullets' rays hit.
    /// </summary>
    private static GameObject BuildAi()
    {
        Ai ai = Placeholder.Root<Ai>("Ai");
        GameObject go = ai.gameObject;
        ai.m_model1 = Placeholder.Path(go, "Model1");
        ai.m_model2 = Placeholder.Path(go, "Model2");
        ai.m_text = Placeholder.Label(go, "Text", "0");
        ai.m_hitEff = Placeholder.Path(go, "HitEff");
        Placeholder.Box(go, new Vector3(2.4f, 1, 1), false, Placeholder.LAYER_AI);
        return go;
    }

    /// <summary>
    /// A bullet: five looks (by fighter level), the speed-boost trail, a 0.3 CharacterController.
    /// </summary>
    private static GameObject BuildBullet()
    {
        PlayerBullet bullet = Placeholder.Root<PlayerBullet>("PlayerBullet");
        GameObject go = bullet.gameObject;
        bullet.m_lstModels = new List<GameObject>();
        for (int i = 1; i <= 5; i++)
        {
            bullet.m_lstModels.Add(Placeholder.Path(go, "Model" + i));
        }
        bullet.m_addSpeedEff = Placeholder.Path(go, "AddSpeedEff");
        CharacterController controller = go.AddComponent<CharacterController>();
        controller.size = new Vector3(0.3f, 0.3f, 0.3f);
        return go;
    }

    /// <summary>
    /// The flying target, a 3 x 1 x 2 box that takes taps (OnMouseDown).
    /// </summary>
    private static GameObject BuildUFO()
    {
        GameObject go = Placeholder.Root<UFOItem>("UFOItem").gameObject;
        Placeholder.Box(go, new Vector3(3, 1, 2), false, 0);
        return go;
    }

    /// <summary>
    /// The reward box standing in a waiting slot, a 2 x 1 x 2 box that takes taps.
    /// </summary>
    private static GameObject BuildBox()
    {
        GameObject go = Placeholder.Root<BoxItem>("BoxItem1").gameObject;
        Placeholder.Box(go, new Vector3(2, 1, 2), false, 0);
        return go;
    }

    /// <summary>
    /// A fighter of one level: PlayerCompound, the Animator of its spawn and merge animations, the
    /// "Model" child it lifts while dragged, a 2 x 1 x 2 box on layer "Player" the finger picks.
    /// </summary>
    private static GameObject BuildPlayer(string _name)
    {
        GameObject go = Placeholder.Root<PlayerCompound>(_name).gameObject;
        go.AddComponent<Animator>();
        Placeholder.Path(go, "Model");
        Placeholder.Box(go, new Vector3(2, 1, 2), false, Placeholder.LAYER_PLAYER);
        return go;
    }

    #endregion
}
