/*
 * Keeps one shared registry of merge units that sit on two rows of slots, await and attack, each
 * row paired with a 0/1 occupancy list indexed by slot id. SetCompoundPos, SetAttackPos, SetParent
 * and SetRecyclePoint must run before any spawn, merge or drop check, since those read the slot
 * lists and parent. Units are spawned from prefabs cached by level. Two units of equal level merge
 * into one of the next level at the target's slot, either through the AutoCompound coroutine
 * pairing idle units or through CheckCompound after a drop. ApplicationQuit writes each unit's
 * slot and level back to PlayerData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerCreateMgr
{
    /// <summary>
    /// Created on first read of Instance; the private constructor leaves that getter as the only
    /// way in.
    /// </summary>
    private static PlayerCreateMgr m_Instance;

    /// <summary>
    /// Every live unit this manager spawned, in spawn order. Remove shifts later entries down,
    /// which matters to any index held across a yield.
    /// </summary>
    private List<PlayerCompound> m_lstPlayerObj;
    /// <summary>
    /// World positions of the await slots, copied once from transforms; the index is the slot id
    /// each unit stores as its posID.
    /// </summary>
    private List<Vector3> m_lstAwaitPos;
    /// <summary>
    /// Parallel to m_lstAwaitPos and the same length: 0 marks a free slot, any other value an
    /// occupied one.
    /// </summary>
    private List<int> m_lstAwaitExist;
    /// <summary>
    /// World positions of the attack slots, indexed the same way as the await row.
    /// </summary>
    private List<Vector3> m_lstAttackPos;
    /// <summary>
    /// Parallel occupancy for the attack row, 0 meaning free.
    /// </summary>
    private List<int> m_lstAttackExist;
    /// <summary>
    /// The pair chosen by AutoCompound: entry 0 moves onto entry 1. It is filled in pairs, so it
    /// holds either none or exactly two.
    /// </summary>
    private List<PlayerCompound> m_lstCompoundObj;

    /// <summary>
    /// Prefabs keyed "Player1" to "Player50"; a level n spawn looks up "Player" + n, so a level
    /// outside 1..50 has no key.
    /// </summary>
    private Dictionary<string, Object> m_dicPlayerResObjs;

    private Transform m_recyclePoint;
    private Transform m_parent;

    /// <summary>
    /// Added to the y of every slot position before a unit is placed there.
    /// </summary>
    private float m_fOffsetY;

    /// <summary>
    /// Seconds gathered in the Wait state, reset once 0.6 is reached.
    /// </summary>
    private float m_fAutoCompoundTime;
    /// <summary>
    /// Current step of AutoCompound; it starts at Wait, the enum's first value.
    /// </summary>
    private AutoCompoundStatus m_autoCompoundStatus;
    /// <summary>
    /// Wait delays, Check looks for a pair, Compound waits for the mover to arrive, Drag waits for
    /// a user drag to end.
    /// </summary>
    enum AutoCompoundStatus
    {
        Wait,
        Check,
        Compound,
        Drag
    }

    /// <summary>
    /// Merges need level &lt; 50, so 50 is the top level, matching the 50 prefabs loaded below.
    /// </summary>
    private int m_iUpgradeLevel = 50;

    /// <summary>
    /// Hand-attack flag and point are only stored and handed back here.
    /// </summary>
    private bool m_bHandAtk;
    private Vector3 m_handAtkPos;

    private PlayerCreateMgr()
    {
        m_lstPlayerObj = new List<PlayerCompound>();
        m_lstCompoundObj = new List<PlayerCompound>();
        m_dicPlayerResObjs = new Dictionary<string, Object>();
        // Loads all prefabs up front, so the first Instance access pays for 50 loads.
        for (int i = 1; i <= 50; i++)
        {
            m_dicPlayerResObjs.Add("Player" + i, Resources.Load("Prefabs/Player/Player" + i));
        }
    }

    public static PlayerCreateMgr Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new PlayerCreateMgr();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Copies positions, so later moving the transforms does not move the slots. It also resets
    /// every await slot to free, so calling it while units exist would leave occupied slots marked
    /// free.
    /// </summary>
    public void SetCompoundPos(Transform[] _trans)
    {
        m_lstAwaitPos = new List<Vector3>();
        for (int i = 0; i < _trans.Length; i++)
        {
            m_lstAwaitPos.Add(_trans[i].position);
        }

        m_lstAwaitExist = new List<int>();
        for (int i = 0; i < _trans.Length; i++)
        {
            m_lstAwaitExist.Add(0);
        }
    }

    /// <summary>
    /// Same as SetCompoundPos for the attack row, including the reset of all occupancy to 0.
    /// </summary>
    public void SetAttackPos(Transform[] _trans)
    {
        m_lstAttackPos = new List<Vector3>();
        for (int i = 0; i < _trans.Length; i++)
        {
            m_lstAttackPos.Add(_trans[i].position);
        }

        m_lstAttackExist = new List<int>();
        for (int i = 0; i < _trans.Length; i++)
        {
            m_lstAttackExist.Add(0);
        }
    }

    public void SetParent(Transform _parent)
    {
        m_parent = _parent;
    }

    public void SetRecyclePoint(Transform _point)
    {
        m_recyclePoint = _point;
    }

    /// <summary>
    /// Returns the lowest free await slot, or -1 when all are taken or the row is empty. For
    /// example, occupancy [1,0,0] gives 1.
    /// </summary>
    public int CheckLeisure()
    {
        int id = -1;
        for (int i = 0; i < m_lstAwaitExist.Count; i++)
        {
            if (m_lstAwaitExist[i] == 0)
            {
                id = i;
                break;
            }
        }
        return id;
    }

    /// <summary>
    /// Does not check occupancy itself, so callers pass a free attack slot. The unit is registered
    /// and its slot marked taken.
    /// </summary>
    public void CreatePlayerAttack(int _posID, int _level = 1)
    {
        var player = Object.Instantiate(m_dicPlayerResObjs["Player" + _level]) as GameObject;
        player.transform.SetParent(m_parent);
        // SetParent keeps world scale by default; forcing localScale to one makes the unit match
        // the parent's scale instead.
        player.transform.localScale = Vector3.one;
        player.transform.eulerAngles = Vector3.zero;
        // Example: slot (3,0,5) with an offset of 0.5 places the unit at (3,0.5,5).
        Vector3 pos = m_lstAttackPos[_posID] + new Vector3(0, m_fOffsetY, 0);
        player.transform.position = pos;
        PlayerCompound playerCom = player.GetComponent<PlayerCompound>();
        // Init runs first for both spawn paths; InitAtk is added only for attack spawns.
        playerCom.Init(pos, _posID, _level);
        playerCom.InitAtk(pos, _posID);
        m_lstPlayerObj.Add(playerCom);
        m_lstAttackExist[_posID] = 1;
    }

    /// <summary>
    /// Like CreatePlayerAttack, but only Init runs, and the level has no default.
    /// </summary>
    public void CreatePlayerAwait(int _posID, int _level)
    {
        var player = Object.Instantiate(m_dicPlayerResObjs["Player" + _level]) as GameObject;
        player.transform.SetParent(m_parent);
        player.transform.localScale = Vector3.one;
        player.transform.eulerAngles = Vector3.zero;
        Vector3 pos = m_lstAwaitPos[_posID] + new Vector3(0, m_fOffsetY, 0);
        player.transform.position = pos;
        PlayerCompound playerCom = player.GetComponent<PlayerCompound>();
        playerCom.Init(pos, _posID, _level);
        m_lstPlayerObj.Add(playerCom);
        m_lstAwaitExist[_posID] = 1;
    }

    /// <summary>
    /// Destroys every registered unit and frees every slot in both rows. Requires both slot setters
    /// to have run, since both occupancy lists are walked.
    /// </summary>
    public void ClearPlayer()
    {
        for (int i = 0; i < m_lstPlayerObj.Count; i++)
        {
            GameObject.Destroy(m_lstPlayerObj[i].gameObject);
        }
        m_lstPlayerObj.Clear();

        for (int i = 0; i < m_lstAwaitExist.Count; i++)
        {
            m_lstAwaitExist[i] = 0;
        }
        for (int i = 0; i < m_lstAttackExist.Count; i++)
        {
            m_lstAttackExist[i] = 0;
        }
    }

    /// <summary>
    /// Only registered units are removed and destroyed; a second call for the same unit does
    /// nothing. Slot occupancy is left alone, so callers free the slot themselves, as the merge and
    /// recycle paths do.
    /// </summary>
    public void DestoryPlayer(PlayerCompound _player)
    {
        if (m_lstPlayerObj.Contains(_player) == true)
        {
            m_lstPlayerObj.Remove(_player);
            GameObject.Destroy(_player.gameObject);
        }
    }

    /// <summary>
    /// Endless coroutine that a MonoBehaviour must drive with StartCoroutine, advancing one step
    /// per frame. It only acts while the global auto flag is on and at least two units exist;
    /// otherwise its state stays frozen.
    /// </summary>
    public IEnumerator AutoCompound()
    {
        while (true)
        {
            if (GlobalMgr.Instance.pAutoCompound == true && m_lstPlayerObj.Count > 1)
            {
                switch (m_autoCompoundStatus)
                {
                    case AutoCompoundStatus.Wait:
                        // Frame time is summed, so at 60 fps the 0.6 s delay is about 36 frames.
                        m_fAutoCompoundTime += Time.deltaTime;
                        if (m_fAutoCompoundTime >= 0.6f)
                        {
                            m_fAutoCompoundTime = 0;
                            m_autoCompoundStatus = AutoCompoundStatus.Check;
                        }
                        break;
                    case AutoCompoundStatus.Check:
                        //检测可以合成的飞机
                        for (int i = 0; i < m_lstPlayerObj.Count; i++)
                        {
                            // Pairs the first Await unit with the first other Await unit of equal
                            // level below 50. For example, Await levels [2,3,2] pair index 0 with
                            // index 2.
                            if (m_lstPlayerObj[i].GetStatus() == PlayerCompound.Status.Await)
                            {
                                for (int j = 0; j < m_lstPlayerObj.Count; j++)
                                {
                                    if (m_lstPlayerObj[j].GetStatus() == PlayerCompound.Status.Await)
                                    {
                                        // Skips pairing a unit with itself.
                                        if (m_lstPlayerObj[i] != m_lstPlayerObj[j])
                                        {
                                            if (m_lstPlayerObj[i].GetLevel() == m_lstPlayerObj[j].GetLevel() && m_lstPlayerObj[i].GetLevel() < m_iUpgradeLevel)
                                            {
                                                m_lstCompoundObj.Add(m_lstPlayerObj[i]);
                                                m_lstCompoundObj.Add(m_lstPlayerObj[j]);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            // Sits inside the outer loop, so the scan stops at the first pair
                            // found and sends unit 0 toward unit 1.
                            if (m_lstCompoundObj.Count >= 2)
                            {
                                m_lstCompoundObj[0].SetMoveStatus(m_lstCompoundObj[1].transform.position);
                                m_autoCompoundStatus = AutoCompoundStatus.Compound;
                                break;
                            }
                        }
                        // With no pair found, the machine goes back to Wait, so the next scan
                        // comes after another 0.6 s.
                        if (m_lstCompoundObj.Count < 2)
                        {
                            m_autoCompoundStatus = AutoCompoundStatus.Wait;
                        }
                        break;
                    case AutoCompoundStatus.Compound:
                        // A drag on either unit, or the target leaving Await, hands control to
                        // Drag instead of finishing the merge.
                        if (m_lstCompoundObj[0].InOnDragStart() == true || m_lstCompoundObj[1].GetStatus() != PlayerCompound.Status.Await || m_lstCompoundObj[1].InOnDragStart() == true)
                        {
                            m_autoCompoundStatus = AutoCompoundStatus.Drag;
                        }
                        else
                        {
                            // Arrival is polled once per frame until the mover reports it.
                            if (m_lstCompoundObj[0].GetMoveArrive() == true)
                            {
                                // The mover gets true and the target false.
                                m_lstCompoundObj[0].SetCompoundStatus(true);
                                m_lstCompoundObj[1].SetCompoundStatus(false);
                                m_lstCompoundObj[0].transform.position = m_lstCompoundObj[1].transform.position;
                                // This yield suspends the whole loop for 0.5 s, so no other auto
                                // step runs meanwhile.
                                yield return new WaitForSeconds(0.5f);//等待飞机合成的动画播放完毕
                                // The target's level and slot decide the result. Example: level-3
                                // units on slots 1 (mover) and 4 free both slots, then a level 4
                                // unit spawns on slot 4, marking it taken again.
                                int level = m_lstCompoundObj[1].GetLevel();
                                int posID = m_lstCompoundObj[1].GetPosID();
                                // Both slots are freed before the spawn, which re-marks only the
                                // target's slot, leaving the mover's slot free.
                                m_lstAwaitExist[m_lstCompoundObj[0].GetPosID()] = 0;
                                m_lstAwaitExist[m_lstCompoundObj[1].GetPosID()] = 0;
                                DestoryPlayer(m_lstCompoundObj[0]);
                                DestoryPlayer(m_lstCompoundObj[1]);
                                CreatePlayerAwait(posID, level + 1);
                                NewLevelUnlock(level + 1);
                                m_lstCompoundObj.Clear();
                                // The effect uses the raw slot position, without the y offset.
                                EffectCreateMgr.Instance.CreateEffObj("ES_component", m_lstAwaitPos[posID]);
                                m_autoCompoundStatus = AutoCompoundStatus.Wait;
                            }
                        }
                        break;
                    case AutoCompoundStatus.Drag:
                        //合成状态中，一方或者双方开始拖拽，则停止合成
                        if (m_lstCompoundObj[0].InOnDragStart() == false)
                        {
                            // Waits only on the mover's drag. If the target caused the switch, the
                            // mover is not dragging and this reset happens on the next step.
                            m_lstCompoundObj[0].ResetMoveStatus();
                            m_lstCompoundObj.Clear();
                            m_autoCompoundStatus = AutoCompoundStatus.Wait;
                        }
                        break;
                }
            }
            // Returning 0 resumes the loop on the next frame.
            yield return 0;
        }
    }

    /// <summary>
    /// Runs after a unit is dropped. In order, it snaps the unit to a nearby free slot, merges or
    /// swaps with a nearby unit, then offers recycling. It is a coroutine because merges wait 0.5
    /// s. The status is read again before each phase, so the later phases see the result of the
    /// slot phase.
    /// </summary>
    public IEnumerator CheckCompound(PlayerCompound _player)
    {
        // One distance of 2 world units serves both slot snapping and unit proximity; the recycle
        // test below uses a literal 2 with strict less-than.
        float fMinDis = 2;//最小间距多少算合成
        bool bGuide1 = false;
        bool bGuide2 = false;
        // While guiding: step 1 skips all slot snapping, since bGuide1 wraps both row loops, and
        // step 2 skips only the await row.
        if (PlayerData.Instance.pGuideFinish == 1)
        {
            if (PlayerData.Instance.pGuide == 1)
            {
                bGuide1 = true;
            }
            else if (PlayerData.Instance.pGuide == 2)
            {
                bGuide2 = true;
            }
        }
        //检测是否拖动到坑位
        if (_player.GetStatus() == PlayerCompound.Status.Attack || _player.GetStatus() == PlayerCompound.Status.Await)
        {
            if (bGuide1 == false)
            {
                // Considers each attack slot within range and free, and does not stop at the first
                // match.
                for (int i = 0; i < m_lstAttackPos.Count; i++)
                {
                    float fDis = Vector3.Distance(m_lstAttackPos[i], _player.transform.position);
                    if (fDis <= fMinDis)
                    {
                        if (m_lstAttackExist[i] == 0)
                        {
                            // Frees the slot the unit came from, picking the row by its current
                            // status.
                            if (_player.GetStatus() == PlayerCompound.Status.Attack)
                            {
                                m_lstAttackExist[_player.GetPosID()] = 0;
                            }
                            else
                            {
                                m_lstAwaitExist[_player.GetPosID()] = 0;
                            }
                            Vector3 pos = m_lstAttackPos[i] + new Vector3(0, m_fOffsetY, 0);
                            _player.InitAtk(pos, i);
                            m_lstAttackExist[i] = 1;
                            // Guide step 2 ends when a unit lands on an attack slot. It moves the
                            // guide to step 3, hides the guide panel, unlocks the button and
                            // resumes the game.
                            if (PlayerData.Instance.pGuideFinish == 1 && PlayerData.Instance.pGuide == 2)
                            {
                                PlayerData.Instance.pGuide = 3;
                                UIManage.Instance.GetPanel("GuidePanel").Hide();
                                (UIManage.Instance.GetPanel("GamePanel") as GamePanel).SetLockBtn(false);
                                GlobalMgr.Instance.pStopGame = false;
                            }
                        }
                    }
                }

                if (bGuide2 == false)
                {
                    for (int i = 0; i < m_lstAwaitPos.Count; i++)
                    {
                        float fDis = Vector3.Distance(m_lstAwaitPos[i], _player.transform.position);
                        if (fDis <= fMinDis)
                        {
                            if (m_lstAwaitExist[i] == 0)
                            {
                                if (_player.GetStatus() == PlayerCompound.Status.Attack)
                                {
                                    m_lstAttackExist[_player.GetPosID()] = 0;
                                }
                                else
                                {
                                    m_lstAwaitExist[_player.GetPosID()] = 0;
                                }

                                Vector3 pos = m_lstAwaitPos[i] + new Vector3(0, m_fOffsetY, 0);
                                _player.InitAwait(pos, i);
                                m_lstAwaitExist[i] = 1;
                            }
                        }
                    }
                }
            }
        }
        //检测是否产生合成
        if (_player.GetStatus() == PlayerCompound.Status.Attack)
        {
            // Handles only the first unit in range that merges or swaps, then breaks. Two in-range
            // units at the same top level neither merge nor swap, and the scan goes on.
            for (int i = 0; i < m_lstPlayerObj.Count; i++)
            {
                if (m_lstPlayerObj[i] != _player)
                {
                    float fDis = Vector3.Distance(m_lstPlayerObj[i].transform.position, _player.transform.position);
                    if (fDis <= fMinDis)
                    {
                        int level = m_lstPlayerObj[i].GetLevel();
                        int posID = m_lstPlayerObj[i].GetPosID();
                        // Held by reference: a merge that ends during the wait below shifts the list.
                        PlayerCompound hitPlayer = m_lstPlayerObj[i];
                        if (m_lstPlayerObj[i].GetStatus() == PlayerCompound.Status.Attack)
                        {
                            if (level == _player.GetLevel())
                            {
                                if (level < m_iUpgradeLevel)
                                {
                                    // Attack onto attack merge: the dragged unit is the mover and
                                    // snaps onto the target. Its own attack slot is freed and the
                                    // target's is re-marked before the wait.
                                    _player.SetCompoundStatus(true);
                                    m_lstPlayerObj[i].SetCompoundStatus(false);
                                    _player.transform.position = m_lstPlayerObj[i].transform.position;
                                    m_lstAttackExist[_player.GetPosID()] = 0;
                                    m_lstAttackExist[posID] = 1;
                                    yield return new WaitForSeconds(0.5f);//等待飞机合成的动画播放完毕
                                    // Example: level-7 units on attack slots 0 (dragged) and 2
                                    // leave slot 0 free and a level 8 unit on attack slot 2.
                                    DestoryPlayer(hitPlayer);
                                    DestoryPlayer(_player);
                                    CreatePlayerAttack(posID, level + 1);
                                    NewLevelUnlock(level + 1);
                                    EffectCreateMgr.Instance.CreateEffObj("ES_component", m_lstAttackPos[posID]);
                                    break;
                                }
                            }
                            else
                            {
                                // Different levels swap slots. The other unit takes the dragged
                                // unit's attack slot and the reverse, so both occupancy rows are
                                // unchanged.
                                int iPos0 = m_lstPlayerObj[i].GetPosID();
                                int iPos1 = _player.GetPosID();
                                Vector3 pos = m_lstAttackPos[iPos1] + new Vector3(0, m_fOffsetY, 0);
                                m_lstPlayerObj[i].InitAtk(pos, iPos1);
                                pos = m_lstAttackPos[iPos0] + new Vector3(0, m_fOffsetY, 0);
                                _player.InitAtk(pos, iPos0);
                                break;
                            }
                        }
                        else if (m_lstPlayerObj[i].GetStatus() == PlayerCompound.Status.Await)
                        {
                            if (level == _player.GetLevel())
                            {
                                if (level < m_iUpgradeLevel)
                                {
                                    // Attack onto await merge: the result spawns on the target's
                                    // await slot, and the dragged unit's attack slot is freed.
                                    _player.SetCompoundStatus(true);
                                    m_lstPlayerObj[i].SetCompoundStatus(false);
                                    _player.transform.position = m_lstPlayerObj[i].transform.position;
                                    m_lstAttackExist[_player.GetPosID()] = 0;
                                    m_lstAwaitExist[posID] = 1;
                                    yield return new WaitForSeconds(0.5f);//等待飞机合成的动画播放完毕
                                    DestoryPlayer(hitPlayer);
                                    DestoryPlayer(_player);
                                    CreatePlayerAwait(posID, level + 1);
                                    NewLevelUnlock(level + 1);
                                    EffectCreateMgr.Instance.CreateEffObj("ES_component", m_lstAwaitPos[posID]);
                                    break;
                                }
                            }
                            else
                            {
                                // The other unit moves up to the dragged unit's attack slot, and
                                // the dragged unit drops to the other's await slot. Each slot
                                // still holds one unit, so occupancy stays as it was.
                                int iPos0 = m_lstPlayerObj[i].GetPosID();
                                int iPos1 = _player.GetPosID();
                                Vector3 pos = m_lstAttackPos[iPos1] + new Vector3(0, m_fOffsetY, 0);
                                m_lstPlayerObj[i].InitAtk(pos, iPos1);
                                pos = m_lstAwaitPos[iPos0] + new Vector3(0, m_fOffsetY, 0);
                                _player.InitAwait(pos, iPos0);
                                break;
                            }
                        }
                    }
                }
            }
        }
        else if (_player.GetStatus() == PlayerCompound.Status.Await)
        {
            // Mirrors the attack branch for a dragged Await unit.
            for (int i = 0; i < m_lstPlayerObj.Count; i++)
            {
                if (m_lstPlayerObj[i] != _player)
                {
                    float fDis = Vector3.Distance(m_lstPlayerObj[i].transform.position, _player.transform.position);
                    if (fDis <= fMinDis)
                    {
                        int posID = m_lstPlayerObj[i].GetPosID();
                        // Held by reference: a merge that ends during the wait below shifts the list.
                        PlayerCompound hitPlayer = m_lstPlayerObj[i];
                        int level = m_lstPlayerObj[i].GetLevel();
                        if (m_lstPlayerObj[i].GetStatus() == PlayerCompound.Status.Attack)
                        {
                            if (level == _player.GetLevel())
                            {
                                if (level < m_iUpgradeLevel)
                                {
                                    // Await onto attack merge: the result spawns on the target's
                                    // attack slot, and the dragged unit's await slot is freed.
                                    _player.SetCompoundStatus(true);
                                    m_lstPlayerObj[i].SetCompoundStatus(false);
                                    _player.transform.position = m_lstPlayerObj[i].transform.position;
                                    m_lstAwaitExist[_player.GetPosID()] = 0;
                                    m_lstAttackExist[posID] = 1;
                                    yield return new WaitForSeconds(0.5f);//等待飞机合成的动画播放完毕
                                    DestoryPlayer(hitPlayer);
                                    DestoryPlayer(_player);
                                    CreatePlayerAttack(posID, level + 1);
                                    NewLevelUnlock(level + 1);
                                    EffectCreateMgr.Instance.CreateEffObj("ES_component", m_lstAttackPos[posID]);
                                    break;
                                }
                            }
                            else
                            {
                                // Swaps rows: the other unit moves to the dragged unit's await
                                // slot, and the dragged unit takes the other's attack slot.
                                int iPos0 = m_lstPlayerObj[i].GetPosID();
                                int iPos1 = _player.GetPosID();
                                Vector3 pos = m_lstAwaitPos[iPos1] + new Vector3(0, m_fOffsetY, 0);
                                m_lstPlayerObj[i].InitAwait(pos, iPos1);
                                pos = m_lstAttackPos[iPos0] + new Vector3(0, m_fOffsetY, 0);
                                _player.InitAtk(pos, iPos0);
                                break;
                            }
                        }
                        else if (m_lstPlayerObj[i].GetStatus() == PlayerCompound.Status.Await)
                        {
                            // This branch has no different-level case, so two await units of
                            // different levels neither merge nor swap.
                            if (level == _player.GetLevel())
                            {
                                if (level < m_iUpgradeLevel)
                                {
                                    _player.SetCompoundStatus(true);
                                    m_lstPlayerObj[i].SetCompoundStatus(false);
                                    _player.transform.position = m_lstPlayerObj[i].transform.position;
                                    m_lstAwaitExist[_player.GetPosID()] = 0;
                                    m_lstAwaitExist[posID] = 1;
                                    yield return new WaitForSeconds(0.5f);//等待飞机合成的动画播放完毕
                                    DestoryPlayer(hitPlayer);
                                    DestoryPlayer(_player);
                                    CreatePlayerAwait(posID, level + 1);
                                    NewLevelUnlock(level + 1);
                                    EffectCreateMgr.Instance.CreateEffObj("ES_component", m_lstAwaitPos[posID]);
                                    // Guide step 1 ends on an await-to-await merge and moves on to
                                    // step 2.
                                    if (PlayerData.Instance.pGuide == 1 && PlayerData.Instance.pGuideFinish == 1)
                                    {
                                        PlayerData.Instance.pGuide = 2;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        //检测是否在回收站
        if (Vector3.Distance(_player.transform.position, m_recyclePoint.position) < 2)
        {
            // A drop strictly within 2 of the recycle point opens the panel priced by level.
            // Removal waits for the confirm callback, which frees the slot by the unit's status at
            // confirm time.
            RecyclePanel panel = UIManage.Instance.GetPanel("RecyclePanel") as RecyclePanel;
            panel.Show();
            panel.SetMoney(_player.GetLevel());
            panel.SetSureCallBack(() =>
            {
                if (_player.GetStatus() == PlayerCompound.Status.Attack)
                {
                    m_lstAttackExist[_player.GetPosID()] = 0;
                }
                else
                {
                    m_lstAwaitExist[_player.GetPosID()] = 0;
                }
                DestoryPlayer(_player);
            });
        }
    }

    /// <summary>
    /// Acts only when the new level beats the recorded highest, then shows the panel and saves at
    /// once. Example: with 5 recorded, a level 6 result shows the panel and stores 6; later level 6
    /// merges show nothing.
    /// </summary>
    private void NewLevelUnlock(int _level)
    {
        if (_level > PlayerData.Instance.pUnlockPlaneLevel)
        {
            UnlockPanel panel = UIManage.Instance.GetPanel("UnlockPanel") as UnlockPanel;
            panel.SetLevel(_level);
            panel.Show();
            PlayerData.Instance.pUnlockPlaneLevel = _level;
            PlayerData.Instance.Save();
        }
    }

    /// <summary>
    /// Raw slot position, without the y offset that placed units carry.
    /// </summary>
    public Vector3 GetAwaitPos(int _posId)
    {
        return m_lstAwaitPos[_posId];
    }

    /// <summary>
    /// Writes occupancy directly. Any non-zero value counts as taken for CheckLeisure and the drop
    /// checks.
    /// </summary>
    public void SetAwaitExist(int _posId, int _value)
    {
        m_lstAwaitExist[_posId] = _value;
    }

    public int GetPlayerObjCount()
    {
        return m_lstPlayerObj.Count;
    }

    /// <summary>
    /// Returns [sum, max], with max starting at 0. Example: attacks 10, 25 and 5 give [40, 25];
    /// with no units the result is [0, 0].
    /// </summary>
    public long[] GetTotalAtkAndMaxAtk()
    {
        long lTotalAtk = 0;
        long lMaxAtk = 0;
        for (int i = 0; i < m_lstPlayerObj.Count; i++)
        {
            long lNum = m_lstPlayerObj[i].GetAtk();
            lTotalAtk += lNum;
            if (lNum > lMaxAtk)
            {
                lMaxAtk = lNum;
            }
        }
        return new long[2] { lTotalAtk, lMaxAtk };
    }

    public void SetHandAtkData(bool _b, Vector3 _pos)
    {
        m_bHandAtk = _b;
        m_handAtkPos = _pos;
    }

    /// <summary>
    /// Index 0 holds the boxed bool and index 1 the boxed Vector3; callers cast each back.
    /// </summary>
    public object[] GetHandAtkData()
    {
        object[] objs = new object[2];
        objs[0] = m_bHandAtk;
        objs[1] = m_handAtkPos;
        return objs;
    }

    /// <summary>
    /// Clears all four saved slot records, then writes each unit's slot and level. Any status other
    /// than Attack goes to the await record.
    /// </summary>
    public void ApplicationQuit()
    {
        PlayerData.Instance.ResetAtkPos();
        PlayerData.Instance.ResetAwaitPos();
        PlayerData.Instance.ResetLstAtkPos();
        PlayerData.Instance.ResetLstAwaitPos();
        for (int i = 0; i < m_lstPlayerObj.Count; i++)
        {
            PlayerCompound player = m_lstPlayerObj[i];
            if (player.GetStatus() == PlayerCompound.Status.Attack)
            {
                PlayerData.Instance.SetAtkPos(player.GetPosID(), player.GetLevel());
            }
            else
            {
                PlayerData.Instance.SetAwaitPos(player.GetPosID(), player.GetLevel());
            }
        }
    }
}
