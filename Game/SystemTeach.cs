/*
 * Drives the tutorial: it keeps the ids of finished tutorial steps, picks which step to start when
 * a scene is entered, and shows that step's entries one by one through the teach UI. Starting a
 * step sets CurStep and records the step as finished at once. Each later call with the expected
 * index shows the next entry from SysTable and advances teachIndex until the entries run out.
 * UnGongNengPrompt separately marks newly unlocked features as finished and queues their pop-up
 * prompts for a coroutine. Every check reads teachProgressInfo, which InitTeachFinishInfo fills
 * from the server data.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// 新手教学管理类
/// </summary>
public class SystemTeach : MonoBehaviour
{
    static SystemTeach instance;

    /// <summary>
    /// Ids of tutorial steps already finished: those loaded from the server, plus those added
    /// locally when a step starts or a feature prompt is queued. FinishTeach is a linear search
    /// over this list.
    /// </summary>
    public List<int> teachProgressInfo = new List<int>();

    /// <summary>
    /// 目前执行的教学步骤
    /// </summary>
    public TeachStep CurStep;

    /// <summary>
    /// 执行到哪一条数据
    /// </summary>
    public int teachIndex;

    /// <summary>
    /// Feature types waiting for a prompt. UnGongNengPrompt fills this list and the GongNengPrompt
    /// coroutine consumes it from the end; both work on the same list, so a new UnGongNengPrompt
    /// call clears any prompts still pending.
    /// </summary>
    private List<GongNengType> types = new List<GongNengType>();


    public static SystemTeach Instance
    {
        get
        {
            return instance;
        }
    }

    void Start()
    {
        // Assigned in Start rather than Awake, so any script that reads Instance in its own Awake,
        // or before this Start has run, gets null.
        instance = this;
    }

    /// <summary>
    /// 初始化教学步骤
    /// </summary>
    /// <param name="p_jd"></param>
    public void InitTeachFinishInfo(JsonData p_jd)
    {
        // Reads data.teachStep as an array of ints. Resetting CurStep and teachIndex here drops
        // any step that was in progress.
        JsonData _temp = p_jd["data"]["teachStep"];
        teachProgressInfo.Clear();
        CurStep = TeachStep.NUll;
        teachIndex = 0;
        for (int i = 0; i < _temp.Count; i++)
        {
            teachProgressInfo.Add((int)_temp[i]);
        }
    }

    /// <summary>
    /// 教学是否完成
    /// </summary>
    /// <param name="p_step"></param>
    /// <returns></returns>
    public bool FinishTeach(int p_step)
    {
        // An empty list means that no step counts as finished.
        bool isFinish = false;
        for (int i = 0; i < teachProgressInfo.Count; i++)
        {
            if (teachProgressInfo[i] == p_step)
            {
                isFinish = true;
                break;
            }
        }
        return isFinish;
    }

    public bool FinishTeach(TeachStep p_step)
    {
        return FinishTeach((int)p_step);
    }

    /// <summary>
    /// 获取教学信息
    /// </summary>
    /// <param name="p_step"></param>
    /// <returns></returns>
    private List<TeachInfo> GetTeachArr(TeachStep p_step)
    {
        // The config key is the step's numeric value as a string, for example step 12 becomes
        // "12".
        List<TeachInfo> _teachArr = SysTable.Get<SysTable.TeachConf>((int)p_step + "").mTeaches;

        return _teachArr;
    }

    public void ShowTeach(TeachStep p_step, int p_index)
    {
    }

    /// <summary>
    /// 显示教学信息
    /// </summary>
    /// <param name="p_step"></param>
    /// <param name="p_index"></param>
    /// <param name="newteach"></param>
    public void ShowTeach(TeachStep p_step, int p_index, bool newteach)
    {
        // Steps with no config entry are ignored entirely, and no progress is recorded for them.
        if (SysTable.Get<SysTable.TeachConf>((int)p_step + "") == null)
        {
            return;
        }

        // A step can only start at index 0 while no other step is running. It is added to
        // teachProgressInfo immediately, so FinishTeach reports it as done from then on, even
        // while its entries are still being shown.
        if (!FinishTeach((int)p_step))
        {
            if (CurStep == TeachStep.NUll && p_index == 0)
            {
                CurStep = p_step;
                teachProgressInfo.Add((int)p_step);
            }
        }

        // Calls for a different step, or with an index other than the next expected one, do
        // nothing. This keeps the entries in order even if the same index is requested twice.
        if (CurStep == p_step)
        {
            if (teachIndex == p_index)
            {
                PublicUIManager.Instance.teachGUI.SetActive(true);

                List<TeachInfo> _teachArr = GetTeachArr(p_step);
                UITeach_TE.Instance.ShowTeach(_teachArr[teachIndex]);

                // Only entries flagged savestep pass the step id to ServerData.FlushTeachStep and
                // to the analytics call below. Other entries are tracked only locally.
                if (_teachArr[teachIndex].savestep == true)    //存储当前教学步骤
                {
                    ServerData.Instance.FlushTeachStep((int)p_step);
                    /**************TalkingData*************/
                    m_TalkingData.Instance.TD_teachStep((int)p_step - 9);
                }

                // Example: a step with 3 entries is shown by calls with index 0, 1 and 2. After
                // the third call teachIndex reaches 3, so it wraps to 0 and CurStep returns to
                // NUll, which leaves the tutorial free for the next step.
                teachIndex++;
                if (teachIndex >= GetTeachArr(p_step).Count)
                {
                    teachIndex = 0;
                    CurStep = TeachStep.NUll;
                }
            }
        }
    }

    /// <summary>
    /// 显示教学信息
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public bool ShowTeach(enGameSceneID _id, int tanklv=0)
    {
        // The first choice is to continue the step already running, if its next entry belongs to
        // the scene just entered.
        if (CurStep != TeachStep.NUll && GetTeachArr(CurStep)[teachIndex].sceneid == _id)
        {                        
            if (GetTeachArr(CurStep)[teachIndex].sceneid != _id)
            {
                return false;
            }            

            ShowTeach(CurStep, teachIndex, false);
            return true;
        }
        // Otherwise every configured step is scanned and the lowest eligible id is picked.
        // Dictionary order is not guaranteed, so the code tracks the minimum rather than taking
        // the first match.
        Dictionary<string, SysTable.TeachConf> _temp = SysTable.Datas<SysTable.TeachConf>();
        // 9999 means that nothing was found, so step ids are expected to be below it.
        int _step = 9999;       //了解最小的教学步骤
        foreach (KeyValuePair<string, SysTable.TeachConf> _pair in _temp)
        {
            int _stepID = int.Parse(_pair.Key);
            SysTable.TeachConf _stepInfo = _pair.Value;
            // Only the first entry decides whether a step can open, through its scene id, open
            // type and open value.
            TeachInfo _info = _stepInfo.mTeaches[0];

            tools.GameLog(this, "1");
            if (_info.sceneid != _id) continue;
            if (FinishTeach(_stepID)) continue;

            bool _canShow = false;
            if (_info.opentype == enTeachOpenType.k_opentype_force)
            {
                // Forced steps form a chain: step 9 opens on its own, and any other forced step n
                // opens only once step n-1 is finished.
                if (_stepID == 9)   //开启教学
                {
                    _canShow = true;
                }
                else
                {
                    if (FinishTeach(_stepID - 1))        //是否完成上一个步骤
                    {
                        _canShow = true;
                    }
                }
            }
            else if (_info.opentype == enTeachOpenType.k_opentype_firstinscene)
            {
                // Opens when openval equals the numeric value of the scene id just entered.
                if (_info.openval == (int)_id)
                {
                    _canShow = true;
                }
            }
            else if (_info.opentype == enTeachOpenType.k_opentype_passlv)
            {
                // Opens once the unlocked normal level reaches openval. For example, openval 5
                // opens when Unlocklevel returns 5 or more.
                if (_info.openval <= LevelStarSystem.Instance.Unlocklevel(LevelKind.puTongLevel))
                {
                    _canShow = true;
                }
            }
            else if (_info.opentype == enTeachOpenType.k_opentype_tanklv)
            {
                // Compared with the tanklv argument. That argument defaults to 0, so with the
                // default only steps whose openval is 0 or less open this way.
                if (_info.openval <= tanklv)
                {
                    _canShow = true;
                }
            }

            if (_canShow == true)
            {
                // Example: if steps 12 and 10 are both eligible, _step ends as 10.
                if (_step > _stepID)
                {
                    _step = _stepID;
                }
            }
        }

        if (_step != 9999)
        {
            // The chosen step starts at entry 0. The three-argument ShowTeach accepts this only
            // while no other step is running.
            ShowTeach((TeachStep)_step, 0, true);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 显示下一条教学
    /// </summary>
    public void ShowNextTeach()
    {
        if (CurStep == TeachStep.NUll)
        {
            return;
        }
        // teachIndex has already been moved past the entry just shown, so teachIndex-1 is that
        // entry. The next entry is shown without waiting for another trigger only when that entry
        // has autoJump set to 1.
        if (GetTeachArr(CurStep)[teachIndex-1].autoJump == 1)
        {
            ShowTeach(CurStep, teachIndex, true);
        }
    }

    /// <summary>
    /// 系统功能 解特提示
    /// </summary>
    public void UnGongNengPrompt()
    {
        /********** 记录数量 *************/
        types.Clear();

        /*******星际夺宝 ***********/
        TeachStep _temp = TeachStep.GongNeng_XingJiDuoBao;
        // Each block below follows the same pattern. If the feature's step isn't finished and
        // UnlockGongNeng (called with false) reports the feature unlocked, its prompt is queued,
        // the step id is sent to the server, and the step is marked finished locally so later
        // calls skip it.
        if (!FinishTeach(_temp))
        {
            if (UserData.Instance.UnlockGongNeng(GongNengType.XingJiDuoBao, false))
            {
                types.Add(GongNengType.XingJiDuoBao);
                ServerData.Instance.FlushTeachStep((int)_temp);

                teachProgressInfo.Add((int)_temp);
            }
        }


        /********** 精英关卡 *************/
        _temp = TeachStep.GongNengType_EilteLevel;
        if (!FinishTeach(_temp))
        {
            if (UserData.Instance.UnlockGongNeng(GongNengType.EilteLevel, false))
            {
                types.Add(GongNengType.EilteLevel);
                ServerData.Instance.FlushTeachStep((int)_temp);
                teachProgressInfo.Add((int)_temp);
            }
        }

        /********** 无尽模式 *************/
        _temp = TeachStep.GongNengType_EndlessLevel;
        if (!FinishTeach(_temp))
        {
            if (UserData.Instance.UnlockGongNeng(GongNengType.EndlessLevel, false))
            {
                types.Add(GongNengType.EndlessLevel);
                ServerData.Instance.FlushTeachStep((int)_temp);

                teachProgressInfo.Add((int)_temp);
            }
        }

        /******** PK模式 ******/
        _temp = TeachStep.GongNengType_PKMode;
        if (!FinishTeach(_temp))
        {
            if (UserData.Instance.UnlockGongNeng(GongNengType.PKMode, false))
            {
                types.Add(GongNengType.PKMode);
                ServerData.Instance.FlushTeachStep((int)_temp);

                teachProgressInfo.Add((int)_temp);
            }
        }

        /****** 地狱关卡 ********/
        _temp = TeachStep.GongNengType_HellLevel;
        if (!FinishTeach(_temp))
        {
            if (UserData.Instance.UnlockGongNeng(GongNengType.HellLevel, false))
            {
                types.Add(GongNengType.HellLevel);
                ServerData.Instance.FlushTeachStep((int)_temp);

                teachProgressInfo.Add((int)_temp);
            }
        }

        /****** 驾驶员系统 ********/
        _temp = TeachStep.GongNengType_Driver;
        if (!FinishTeach(_temp))
        {
            if (UserData.Instance.UnlockGongNeng(GongNengType.Driver, false))
            {
                types.Add(GongNengType.Driver);
                ServerData.Instance.FlushTeachStep((int)_temp);

                teachProgressInfo.Add((int)_temp);
            }
        }

        /****** 装备系统 ********/
        _temp = TeachStep.GongNengType_EquipSystem;
        if (!FinishTeach(_temp))
        {
            if (UserData.Instance.UnlockGongNeng(GongNengType.EquipSystem, false))
            {
                types.Add(GongNengType.EquipSystem);
                ServerData.Instance.FlushTeachStep((int)_temp);

                teachProgressInfo.Add((int)_temp);
            }
        }


        // The coroutine is started by name, so this string must match the method name. All prompts
        // are queued before any of them is shown.
        StartCoroutine("GongNengPrompt");
    }

    IEnumerator GongNengPrompt()
    {
        while (types.Count > 0)
        {
            // Entries are taken from the end, so the last feature queued above is shown first.
            // PKMode gets no panel but still takes up its 3-second slot.
            if (types[types.Count - 1] != GongNengType.PKMode)
            {
                UIMananger.Instance.InstantiateUI(GameUI.Panel_Prompt_GongNeng)
                    .GetComponent<UIPromptInfo_GongNeng>().SetPrompt(types[types.Count - 1]);
            }

            types.RemoveAt(types.Count - 1);
            // Example: two queued prompts appear 3 seconds apart, and the coroutine ends 3 seconds
            // after the second one.
            yield return new WaitForSeconds(3);
        }
    }
}
