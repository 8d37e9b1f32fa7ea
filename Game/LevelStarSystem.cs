/*
 * Decides which levels are gated by a total star count and supplies per-level fail hints and
 * equipment-drop flags. There are three gate lists, one per level kind, each mapping a gate level
 * to the stars it needs. The LackOfStars and LackOfStarsInfo methods pick the list by
 * God.Instance.levelDataM.curKind, and UnLockLevelOfStars compares the requirement with
 * GetTotalStarCount. Awake builds the gates and loads fail hints from a Resources XML file.
 * SetBuyLevelInfo and InitDropLevel fill purchase and drop data from server JSON, and they must
 * run before IsBuy and DropEquip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class LevelFailPrompt
{
    public string levelId;
    public string puTongPrompt;
    public string jingYingPrompt;
    public string diYuPrompt;

    public LevelFailPrompt(string p_id, string p_puTong, string p_jingYing, string p_diYu)
    {
        this.levelId = p_id;
        this.puTongPrompt = p_puTong;
        this.jingYingPrompt = p_jingYing;
        this.diYuPrompt = p_diYu;
    }
}

public class UnLockLevelOfStars
{
    public int level;
    public int stars;

    public UnLockLevelOfStars(int p_level, int p_stars)
    {
        this.level = p_level;
        this.stars = p_stars;
    }

    /// <summary>
    /// True while the total star count is below this gate's requirement; an equal count unlocks the
    /// level.
    /// </summary>
    public bool NotUnlock()
    {
        return LevelStarSystem.Instance.GetTotalStarCount() < this.stars;
    }
}

public class LevelStarSystem : MonoBehaviour
{
    private static LevelStarSystem instance;

    public static LevelStarSystem Instance
    {
        get
        {
            return LevelStarSystem.instance;
        }
    }

    public List<UnLockLevelOfStars> mPuTongUnlockStar = new List<UnLockLevelOfStars>();

    public List<UnLockLevelOfStars> mJingYingUnlockStar = new List<UnLockLevelOfStars>();

    public List<UnLockLevelOfStars> mDiYuUnlockStar = new List<UnLockLevelOfStars>();

    public List<LevelFailPrompt> mLevelFailPrompts = new List<LevelFailPrompt>();

    public List<string> dropLevel = new List<string>();

    public LitJson.JsonData buyLevelInfo;

    private void Awake()
    {
        // The rest of Awake runs even on a duplicate being destroyed, because this branch does not
        // return.
        if (LevelStarSystem.instance != null && LevelStarSystem.instance != this)
        {
            UnityEngine.Object.Destroy(this);
        }
        else
        {
            LevelStarSystem.instance = this;
        }
        this.InitOverPrompt("ConfigFiles/LevelFailPrompt");
        // Each pair is a gate level and the total stars it needs; for example, normal level 16
        // needs 50 stars. Levels not listed have no star gate.
        this.mPuTongUnlockStar.Add(new UnLockLevelOfStars(16, 50));
        this.mPuTongUnlockStar.Add(new UnLockLevelOfStars(26, 69));
        this.mPuTongUnlockStar.Add(new UnLockLevelOfStars(36, 138));
        this.mPuTongUnlockStar.Add(new UnLockLevelOfStars(46, 235));
        this.mPuTongUnlockStar.Add(new UnLockLevelOfStars(56, 352));
        this.mJingYingUnlockStar.Add(new UnLockLevelOfStars(7, 50));
        this.mJingYingUnlockStar.Add(new UnLockLevelOfStars(14, 84));
        this.mJingYingUnlockStar.Add(new UnLockLevelOfStars(24, 165));
        this.mJingYingUnlockStar.Add(new UnLockLevelOfStars(34, 268));
        this.mDiYuUnlockStar.Add(new UnLockLevelOfStars(3, 113));
        this.mDiYuUnlockStar.Add(new UnLockLevelOfStars(13, 204));
        this.mDiYuUnlockStar.Add(new UnLockLevelOfStars(23, 315));
        this.mDiYuUnlockStar.Add(new UnLockLevelOfStars(29, 391));
    }

    /// <summary>
    /// Level kinds other than the three handled give false.
    /// </summary>
    public bool LackOfStars(int p_level)
    {
        bool result = false;
        switch (God.Instance.levelDataM.curKind)
        {
            case LevelKind.puTongLevel:
                result = this.LackOfStars_PuTong(p_level);
                break;
            case LevelKind.jingYingLevel:
                result = this.LackOfStars_JingYing(p_level);
                break;
            case LevelKind.diYuLevel:
                result = this.LackOfStars_DiYu(p_level);
                break;
        }
        return result;
    }

    /// <summary>
    /// True only when p_level is a listed gate whose requirement is not met. With 60 stars, level
    /// 26 (needs 69) is blocked, level 16 (needs 50) is not, and level 17 is never blocked here.
    /// </summary>
    public bool LackOfStars_PuTong(int p_level)
    {
        for (int i = 0; i < this.mPuTongUnlockStar.Count; i++)
        {
            if (p_level == this.mPuTongUnlockStar[i].level && this.mPuTongUnlockStar[i].NotUnlock())
            {
                return true;
            }
        }
        return false;
    }

    public bool LackOfStars_JingYing(int p_level)
    {
        for (int i = 0; i < this.mJingYingUnlockStar.Count; i++)
        {
            if (p_level == this.mJingYingUnlockStar[i].level && this.mJingYingUnlockStar[i].NotUnlock())
            {
                return true;
            }
        }
        return false;
    }

    public bool LackOfStars_DiYu(int p_level)
    {
        bool result = false;
        for (int i = 0; i < this.mDiYuUnlockStar.Count; i++)
        {
            if (p_level == this.mDiYuUnlockStar[i].level && this.mDiYuUnlockStar[i].NotUnlock())
            {
                return true;
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the gate entry whether or not it is met, or null for ungated levels and other kinds,
    /// so callers must check for null before reading stars.
    /// </summary>
    public UnLockLevelOfStars LackOfStarsInfo(int p_level)
    {
        UnLockLevelOfStars result = null;
        switch (God.Instance.levelDataM.curKind)
        {
            case LevelKind.puTongLevel:
                result = this.LackOfStarsInfo_PuTong(p_level);
                break;
            case LevelKind.jingYingLevel:
                result = this.LackOfStarsInfo_JingYing(p_level);
                break;
            case LevelKind.diYuLevel:
                result = this.LackOfStarsInfo_DiYu(p_level);
                break;
        }
        return result;
    }

    public UnLockLevelOfStars LackOfStarsInfo_PuTong(int p_level)
    {
        for (int i = 0; i < this.mPuTongUnlockStar.Count; i++)
        {
            if (p_level == this.mPuTongUnlockStar[i].level)
            {
                return this.mPuTongUnlockStar[i];
            }
        }
        return null;
    }

    public UnLockLevelOfStars LackOfStarsInfo_JingYing(int p_level)
    {
        for (int i = 0; i < this.mJingYingUnlockStar.Count; i++)
        {
            if (p_level == this.mJingYingUnlockStar[i].level)
            {
                return this.mJingYingUnlockStar[i];
            }
        }
        return null;
    }

    public UnLockLevelOfStars LackOfStarsInfo_DiYu(int p_level)
    {
        for (int i = 0; i < this.mDiYuUnlockStar.Count; i++)
        {
            if (p_level == this.mDiYuUnlockStar[i].level)
            {
                return this.mDiYuUnlockStar[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Normal levels use the server's unLockLevel as it is; any other kind keeps the default of 1.
    /// </summary>
    public int Unlocklevel(LevelKind p_kind)
    {
        int result = 1;
        switch(p_kind)
        {
            case LevelKind.puTongLevel:
                result = ServerData.Instance.database.unLockLevel;
                break;
            case LevelKind.jingYingLevel:
                result = this.UnlockLevelOfJingYing();
                break;
            case LevelKind.diYuLevel:
                result = this.UnlockLevelDiYu();
                break;
        }
        return result;
    }

    /// <summary>
    /// Returns the 1-based level after the first uncleared entry, skipping index 0. If every entry
    /// is cleared it is the highest level.
    /// </summary>
    public int UnlockLevelOfJingYing()
    {
        int result = ServerData.Instance.database.elitePassOfFirst.Length;
        for (int i = 1; i < ServerData.Instance.database.elitePassOfFirst.Length; i++)
        {
            UnityEngine.Debug.Log("ServerData.Instance.database.elitePassOfFirst[i]<<" + i + "<<" + ServerData.Instance.database.elitePassOfFirst[i]);
            // Example: flags {1, 1, 0, 0} give 3 at i = 2, and {1, 1, 1, 1} give 4; an empty array
            // gives 0.
            if (ServerData.Instance.database.elitePassOfFirst[i] == 0)
            {
                result = i + 1;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Same scan for hell levels; the fallback is the highest level when everything is cleared.
    /// </summary>
    public int UnlockLevelDiYu()
    {
        int result = ServerData.Instance.database.hellPassOfFirst.Length;
        for (int i = 1; i < ServerData.Instance.database.hellPassOfFirst.Length; i++)
        {
            // Flags {1, 0, 0} give 2, because index 1 is the first one checked whatever index 0
            // holds.
            if (ServerData.Instance.database.hellPassOfFirst[i] == 0)
            {
                result = i + 1;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Compares the string form of each purchase record's id with p_index; SetBuyLevelInfo must
    /// have run first, because buyLevelInfo starts unset.
    /// </summary>
    public bool IsBuy(string p_index)
    {
        for (int i = 0; i < this.buyLevelInfo.Count; i++)
        {
            if (p_index == this.buyLevelInfo[i]["id"].ToString())
            {
                return true;
            }
        }
        return false;
    }

    public void SetBuyLevelInfo(LitJson.JsonData p_jd)
    {
        // Keeps the buyUnlockLevel array itself, and later IsBuy calls read it directly.
        this.buyLevelInfo = p_jd["data"]["buyUnlockLevel"];
    }

    public int GetTotalStarCount()
    {
        return God.Instance.levelDataM.GetTotalStarCount();
    }

    public string GetLevelFailPrompt()
    {
        string result = string.Empty;
        // curLevelIndex is 0-based and levelId is 1-based, so index 4 matches the entry with
        // levelId "5". The loop does not stop at a match, so the last entry with a duplicate id
        // wins; no match gives an empty string.
        int curLevelIndex = God.Instance.levelDataM.curLevelIndex;
        for (int i = 0; i < this.mLevelFailPrompts.Count; i++)
        {
            if ((curLevelIndex + 1).ToString() == this.mLevelFailPrompts[i].levelId)
            {
                switch (God.Instance.levelDataM.curKind)
                {
                    case LevelKind.puTongLevel:
                        result = this.mLevelFailPrompts[i].puTongPrompt;
                        break;
                    case LevelKind.jingYingLevel:
                        result = this.mLevelFailPrompts[i].jingYingPrompt;
                        break;
                    case LevelKind.diYuLevel:
                        result = this.mLevelFailPrompts[i].diYuPrompt;
                        break;
                }
            }
        }
        return result;
    }

    public void InitOverPrompt(string p_path)
    {
        this.mLevelFailPrompts.Clear();
        // ToString on the loaded asset supplies the XML text; setting XmlResolver to null keeps
        // LoadXml from fetching any external DTD or entity.
        string xml = Resources.Load(p_path).ToString();
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.XmlResolver = null;
        xmlDocument.LoadXml(xml);
        XmlNodeList xmlNodeList = xmlDocument.SelectNodes("//metadata");
        foreach (XmlNode xmlNode in xmlNodeList)
        {
            // Each metadata element needs all four children; if one is missing, SelectSingleNode
            // returns null and reading InnerText throws. The diYun element fills the hell prompt.
            string innerText = xmlNode.SelectSingleNode("descendant::levelID").InnerText;
            string innerText2 = xmlNode.SelectSingleNode("descendant::puTong").InnerText;
            string innerText3 = xmlNode.SelectSingleNode("descendant::jingYing").InnerText;
            string innerText4 = xmlNode.SelectSingleNode("descendant::diYun").InnerText;
            this.mLevelFailPrompts.Add(new LevelFailPrompt(innerText, innerText2, innerText3, innerText4));
        }
        xmlDocument = null;
    }

    public void InitDropLevel(LitJson.JsonData p_jd)
    {
        // Replaces the list with the string form of each entry in order, so its indexes line up
        // with the index DropEquip receives.
        this.dropLevel.Clear();
        for (int i = 0; i < p_jd.Count; i++)
        {
            this.dropLevel.Add(p_jd[i].ToString());
        }
    }

    public bool DropEquip(int p_level)
    {
        // An empty entry means no drop. p_level indexes the list directly, so a value outside the
        // loaded count throws ArgumentOutOfRangeException.
        return this.dropLevel[p_level] != string.Empty;
    }
}
