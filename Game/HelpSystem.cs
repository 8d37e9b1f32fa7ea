/*
 * Prices and rewards for calling in a helper. HelpInfo copies a ListInfo entry, and HelpSystem is
 * a scene singleton holding two use counts that SetHelpTimes reads from server JSON, one for
 * friends and one for others. The price methods turn a power value and the matching use count into
 * a cost. The ScoreAdd methods turn a power value into a bonus per 100 score points.
 */
using System;
using UnityEngine;
using LitJson;

public class HelpInfo : ListInfo
{
    public bool isFriend;
    public int starLv = 1;

    /// <summary>
    /// Copies only the listed fields; isFriend stays false and starLv stays 1 unless the caller
    /// sets them.
    /// </summary>
    public HelpInfo(ListInfo p_info)
    {
        this.fight = p_info.fight;
        this.tankLv = p_info.tankLv;
        this.userId = p_info.userId;
        this.tank = p_info.tank;
        this.nickName = p_info.nickName;
        this.rank = p_info.rank;
        this.helpPrice = p_info.helpPrice;
        this.helpCurrency = p_info.helpCurrency;
    }
}

public class HelpSystem : MonoBehaviour
{
    public int helpTimes_isFriend;
    public int helpTimes_isGale;
    
    private static HelpSystem instance;

    public static HelpSystem Instance
    {
        get
        {
            return HelpSystem.instance;
        }
    }

    private void Awake()
    {
        if (HelpSystem.instance != null && HelpSystem.instance != this)
        {
            UnityEngine.Object.Destroy(this);
        }
        else
        {
            HelpSystem.instance = this;
        }
    }

    public HelpInfo mHelpInfo;

    /// <summary>
    /// Index 0 of helpFightCount is the friend count and index 1 the count for others.
    /// </summary>
    public void SetHelpTimes(JsonData p_jd)
    {
        this.helpTimes_isFriend = (int)p_jd["data"]["helpFightCount"][0];
        this.helpTimes_isGale = (int)p_jd["data"]["helpFightCount"][1];
    }

    /// <summary>
    /// The first friend use is free, and so is the second at VIP level 2 or higher. Uses 1 and 2
    /// otherwise cost power^(0.45*1.43) + 30, raised by 1.5 for each earlier use. From use 3 a
    /// flatter curve, power^(0.22*1.43) - 2, restarts the growth. Example: power 10000 gives a base
    /// of about 405, so use 1 without VIP costs about 607 and use 3 about 16.
    /// </summary>
    public int PriceHelp_Friend(int p_fighting)
    {
        Debuger.Log("HelpTimes<<" + this.helpTimes_isFriend + "<<" + p_fighting);
        float num;
        if (this.helpTimes_isFriend == 0)
        {
            num = 0f;
        }
        else if (this.helpTimes_isFriend == 1 && UserData.Instance.mVIPInfo.vipLv >= 2)
        {
            num = 0f;
        }
        else if (this.helpTimes_isFriend < 3)
        {
            num = Mathf.Pow(Mathf.Pow((float)p_fighting, 0.45f), 1.43f) + 30f;
            for (int index = 0; index < this.helpTimes_isFriend; index++)
            {
                num *= 1.5f;
            }
        }
        else
        {
            num = Mathf.Pow(Mathf.Pow((float)p_fighting, 0.22f), 1.43f) - 2f;
            for (int index = 0; index < this.helpTimes_isFriend - 3; index++)
            {
                num *= 1.5f;
            }
        }
        return (int)num;
    }

    /// <summary>
    /// Same two curves keyed on helpTimes_isGale, with no free uses and no VIP check.
    /// </summary>
    public int PriceHelp_MoShengRen(int p_fighting)
    {
        float num;
        if (this.helpTimes_isGale < 3)
        {
            num = Mathf.Pow(Mathf.Pow((float)p_fighting, 0.45f), 1.43f) + 30f;
            for (int index = 0; index < this.helpTimes_isGale; index++)
            {
                num *= 1.5f;
            }
        }
        else
        {
            num = Mathf.Pow(Mathf.Pow((float)p_fighting, 0.22f), 1.43f) - 2f;
            for (int index = 0; index < this.helpTimes_isGale - 3; index++)
            {
                num *= 1.5f;
            }
        }
        return (int)num;
    }

    public int ScoreAdd_Stranger(int p_power)
    {
        return (int)(Mathf.Pow(Mathf.Pow((float)p_power, 0.37f), 1.43f) / 900f * 100f + 1f);
    }

    /// <summary>
    /// p_score is divided by 100 in integer math first. Power 10000 gives a factor of 15, so a
    /// score of 250 adds 2 * 15 = 30, and any score under 100 adds 0.
    /// </summary>
    public int ScoreAdd_Stranger(int p_power, int p_score)
    {
        int num = p_score / 100 * this.ScoreAdd_Stranger(p_power);
        return num;
    }

    /// <summary>
    /// Divides by 450 instead of 900, so the factor is about twice the stranger one: power 10000
    /// gives 30 instead of 15.
    /// </summary>
    public int ScoreAdd_Friend(int p_power)
    {
        return (int)(Mathf.Pow(Mathf.Pow((float)p_power, 0.37f), 1.43f) / 450f * 100f + 1f);
    }

    public int ScoreAdd_Friend(int p_power, int p_score)
    {
        int num = p_score / 100 * this.ScoreAdd_Friend(p_power);
        return num;
    }
}
