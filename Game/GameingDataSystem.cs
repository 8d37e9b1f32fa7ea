/*
 * Holds the running counters of a match (gold, score, revives, time limit, NPC counts, waves, gold
 * chips, combo count) and the match state, as a scene singleton reached through Instance. Each
 * counter is kept only as a string that Encrypt makes from the value's decimal text, and
 * DeCodeToInt turns it back into an int. So each Add method reads the decoded value, adds to it
 * and writes a new encrypted string through its Set method. Set methods also push changes out:
 * gold to goldEvent, score and combo to UIGame, and NPC counts to GameManager's end check.
 * ResetData prepares a match, and StartGame then moves it into play.
 */
using System;
using UnityEngine;

public class GameingDataSystem : MonoBehaviourBase
{
    public delegate void EventGameState(GameingDataSystem.GameingState p_state);

    public delegate void EventStartGame();

    /// <summary>
    /// Encrypt and DeCodeToInt both use this key, so a stored counter reads back correctly only
    /// while the same key is used for both.
    /// </summary>
    private const string encryptKey = "CHANGEME";

    /// <summary>
    /// Same value as the literal 5 that SetLianJICount uses to decide when to show the
    /// maximum-combo display.
    /// </summary>
    public const int mMaxLianJI = 5;

    public const float mLianJITime = 5f;

    /// <summary>
    /// Raised by SetGoldCount with the new gold total, not with the amount just added.
    /// </summary>
    public MonoBehaviourBase.EventListeningB goldEvent;

    private static GameingDataSystem instance;

    private GameingDataSystem.GameingState __mGameingState;

    public float gameTime;

    /// <summary>
    /// Like every __m string below, this holds encrypted decimal text, never a plain number; write
    /// it only through Encrypt or a Set method so DeCodeToInt can parse it back.
    /// </summary>
    private string __mGold;

    private string __mScore;

    private string __mReviveTime;

    private string __mTimeLimit;

    private string __mNpcSurplusCount;

    private string __mNpcAppearCount;

    private string __mNpcTotalCount;

    private string __mCollectPartsValue;

    private string __mDestoryBossValue;

    private string __mDestoryBuJiTaValue;

    private string __mDestoryDiaoBaoValue;

    private string __mDestoryEnemyHomeValue;

    private string __mDestoryHuoJianValue;

    private string __mDisarmBombsValue;

    private string __mInstallBombsValue;

    private string __mKaiCaiKuangChang;

    private string __mGoldChip;

    private string __mLianJIC;

    private string __mWaveCount;

    private bool __mLianJIing;

    private TankKind __bianShenTank;

    public bool isNpcRage;

    public GameingDataSystem.EventGameState eventGameState;

    public GameingDataSystem.EventStartGame eventStart;

    /// <summary>
    /// SetGameingState sets this to 10 when play starts and to 50 when the match ends; a Pauseing
    /// state leaves it as it was.
    /// </summary>
    public float goldAutoDis = 10f;

    public static GameingDataSystem Instance
    {
        get
        {
            return GameingDataSystem.instance;
        }
    }

    private void Awake()
    {
        // A second instance destroys only this component, not its GameObject, and Instance keeps
        // pointing at the first one.
        if (GameingDataSystem.instance != null && GameingDataSystem.instance != this)
        {
            UnityEngine.Object.Destroy(this);
        }
        else
        {
            GameingDataSystem.instance = this;
        }
    }

    public int mWaveCount
    {
        get
        {
            return this.DeCodeToInt(this.__mWaveCount);
        }
    }

    public GameingDataSystem.GameingState mGameingState
    {
        get
        {
            return this.__mGameingState;
        }
    }

    public int mGold
    {
        get
        {
            return this.DeCodeToInt(this.__mGold);
        }
    }

    public int mScore
    {
        get
        {
            return this.DeCodeToInt(this.__mScore);
        }
    }

    public int mReviveTime
    {
        get
        {
            return this.DeCodeToInt(this.__mReviveTime);
        }
    }

    public int mTimeLimit
    {
        get
        {
            return this.DeCodeToInt(this.__mTimeLimit);
        }
    }

    public int mNpcSurplusCount
    {
        get
        {
            return this.DeCodeToInt(this.__mNpcSurplusCount);
        }
    }

    public int mNpcAppearCount
    {
        get
        {
            return this.DeCodeToInt(this.__mNpcAppearCount);
        }
    }

    public int mNpcTotalCount
    {
        get
        {
            return this.DeCodeToInt(this.__mNpcTotalCount);
        }
    }

    public int mCollectPartsValue
    {
        get
        {
            return this.DeCodeToInt(this.__mCollectPartsValue);
        }
    }

    public int mDestoryBossValue
    {
        get
        {
            return this.DeCodeToInt(this.__mDestoryBossValue);
        }
    }

    public int mDestoryBuJiTaValue
    {
        get
        {
            return this.DeCodeToInt(this.__mDestoryBuJiTaValue);
        }
    }

    public int mDestoryDiaoBaoValue
    {
        get
        {
            return this.DeCodeToInt(this.__mDestoryDiaoBaoValue);
        }
    }

    public int mDestoryEnemyHomeValue
    {
        get
        {
            return this.DeCodeToInt(this.__mDestoryEnemyHomeValue);
        }
    }

    public int mDestoryHuoJianValue
    {
        get
        {
            return this.DeCodeToInt(this.__mDestoryHuoJianValue);
        }
    }

    public int mDisarmBombsValue
    {
        get
        {
            return this.DeCodeToInt(this.__mDisarmBombsValue);
        }
    }

    public int mInstallBombsValue
    {
        get
        {
            return this.DeCodeToInt(this.__mInstallBombsValue);
        }
    }

    public int mKaiCaiKuangChang
    {
        get
        {
            return this.DeCodeToInt(this.__mKaiCaiKuangChang);
        }
    }

    public int mGoldChip
    {
        get
        {
            return this.DeCodeToInt(this.__mGoldChip);
        }
    }

    public int mLianJIC
    {
        get
        {
            return this.DeCodeToInt(this.__mLianJIC);
        }
    }

    /// <summary>
    /// Clearing the flag also resets the combo count to zero through the singleton; setting it true
    /// leaves the count alone, and while it is true AddLianJICount adds nothing.
    /// </summary>
    public bool mLianJIing
    {
        get
        {
            return this.__mLianJIing;
        }
        set
        {
            this.__mLianJIing = value;
            if (!value)
            {
                GameingDataSystem.Instance.SetLianJICount(0);
            }
        }
    }

    public TankKind bianShenTank
    {
        get
        {
            return this.__bianShenTank;
        }
        set
        {
            this.__bianShenTank = value;
        }
    }

    public void ResetData()
    {
        // The state is written to the field directly, so eventGameState is not raised and the
        // joystick is left untouched here.
        this.__mGameingState = GameingDataSystem.GameingState.Pauseing;
        this.__mGold = this.Encrypt(0);
        this.__mScore = this.Encrypt(0);
        this.__mReviveTime = this.Encrypt(0);
        this.__mTimeLimit = this.Encrypt(0);
        this.__mNpcSurplusCount = this.Encrypt(0);
        this.__mNpcAppearCount = this.Encrypt(0);
        this.__mNpcTotalCount = this.Encrypt(0);
        this.SetWaveCount(0);
        this.SetGoldChipCount(0);
        // SetLianJICount(0) sends nothing to the combo display when the count is zero, which is
        // why ResetLianJI is called next.
        this.SetLianJICount(0);
        if (UIGame.Instance)
        {
            UIGame.Instance.lianJI.ResetLianJI();
        }
        // Both hero and NPC skill states are cleared, and LevelData's decoded values are reset
        // last.
        SkillSystem.Instance.CurSkillState_Hero = SkillSystem.SkillType.Null;
        SkillSystem.Instance.CurSkillState_Npc = SkillSystem.SkillType.Null;
        
        LevelData.ResetDeCodeData();
    }

    /// <summary>
    /// Clears only the per-stage values between infinite-mode stages; gold, score, revives, NPC
    /// total, waves, gold chips and combo count carry over.
    /// </summary>
    public void ResetData_PassInfiniteLevel()
    {
        this.__mGameingState = GameingDataSystem.GameingState.Pauseing;
        this.__mTimeLimit = this.Encrypt(0);
        this.__mNpcSurplusCount = this.Encrypt(0);
        this.__mNpcAppearCount = this.Encrypt(0);
        SkillSystem.Instance.CurSkillState_Hero = SkillSystem.SkillType.Null;
        SkillSystem.Instance.CurSkillState_Npc = SkillSystem.SkillType.Null;
    }

    public void SetGameingState(GameingDataSystem.GameingState p_state)
    {
        this.__mGameingState = p_state;
        // The joystick is hidden for every state first and shown again only for Gameing, so
        // pausing or ending always hides it.
        if (UIGame.Instance)
        {
            UIGame.Instance.mJoyStick.SetActive(false);
        }
        switch (p_state)
        {
            case GameingDataSystem.GameingState.Gameing:
                if (UIGame.Instance)
                {
                    UIGame.Instance.mJoyStick.SetActive(true);
                }
                this.goldAutoDis = 10f;
                break;
            case GameingDataSystem.GameingState.Overing:
                this.goldAutoDis = 50f;
                break;
        }
        // Listeners run after the state, joystick and goldAutoDis have all changed, so they see
        // the new values.
        if (this.eventGameState != null)
        {
            this.eventGameState(p_state);
        }
    }

    /// <summary>
    /// Adds to the decoded total, and a negative p_count subtracts with no floor at zero. Example:
    /// with gold at 120, AddGoldCount(30) stores Encrypt(150) and raises goldEvent(150).
    /// </summary>
    public void AddGoldCount(int p_count)
    {
        this.SetGoldCount(this.mGold + p_count);
    }

    private void SetGoldCount(int p_count)
    {
        this.__mGold = this.Encrypt(p_count);
        if (this.goldEvent != null)
        {
            this.goldEvent(p_count);
        }
    }

    public void AddScore(int p_score)
    {
        this.SetScore(this.mScore + p_score);
    }

    /// <summary>
    /// Replaces the score outright, then asks UIGame to redraw it if the UI exists.
    /// </summary>
    public void SetScore(int p_score)
    {
        this.__mScore = this.Encrypt(p_score);
        if (UIGame.Instance)
        {
            UIGame.Instance.UpdateScore();
        }
    }

    public void AddReviveTime()
    {
        this.SetReviveTime(this.mReviveTime + 1);
    }

    public void SetReviveTime(int p_time)
    {
        this.__mReviveTime = this.Encrypt(p_time);
    }

    public void SetTimeLimit(int p_val)
    {
        this.__mTimeLimit = this.Encrypt(p_val);
    }

    public void AddNpcSurplusCount(int p_count)
    {
        this.SetNpcSurplusCount(this.mNpcSurplusCount + p_count);
    }

    public void SetNpcSurplusCount(int p_count)
    {
        this.__mNpcSurplusCount = this.Encrypt(p_count);
        // The total only grows here. A surplus of 12 with a total of 10 lifts the total to 12,
        // while a surplus of 8 leaves it at 10. The end check runs after both values are stored,
        // so it sees the updated counts.
        if (p_count > this.mNpcTotalCount)
        {
            this.SetNpcTotalCount(p_count);
        }
        if (GameManager.Instance)
        {
            GameManager.Instance.JudgeOver_NPC();
        }
    }

    public void AddNpcAppearCount(int p_count)
    {
        this.SetNpcAppearCount(this.mNpcAppearCount + p_count);
        // Any negative p_count also takes exactly one from the surplus, whatever its size:
        // AddNpcAppearCount(-3) lowers the appear count by 3 but the surplus by only 1, and that
        // second call runs the end check.
        if (p_count < 0)
        {
            this.AddNpcSurplusCount(-1);
        }
    }

    public void SetNpcAppearCount(int p_count)
    {
        this.__mNpcAppearCount = this.Encrypt(p_count);
    }

    public void SetNpcTotalCount(int p_count)
    {
        this.__mNpcTotalCount = this.Encrypt(p_count);
        // A total of zero also resets the hero's combo skill through HeroManager.
        if (p_count == 0)
        {
            HeroManager.Instance.ResetLianJISkill();
        }
    }

    public void AddWaveCount()
    {
        this.SetWaveCount(this.mWaveCount + 1);
    }

    public void SetWaveCount(int p_count)
    {
        this.__mWaveCount = this.Encrypt(p_count);
        Debuger.Log("__mWaveCount" + this.mWaveCount);
    }

    public void AddGoldChipCount()
    {
        this.SetGoldChipCount(this.mGoldChip + 1);
    }

    public void SetGoldChipCount(int p_count)
    {
        this.__mGoldChip = this.Encrypt(p_count);
    }

    public void AddLianJICount()
    {
        // Counts only while the combo flag is off; once mLianJIing is true, further calls are
        // ignored until the flag is cleared, which resets the count to zero.
        if (!this.mLianJIing)
        {
            this.SetLianJICount(this.mLianJIC + 1);
        }
    }

    public void SetLianJICount(int p_count)
    {
        this.__mLianJIC = this.Encrypt(p_count);
        if (UIGame.Instance)
        {
            // A zero count is not sent to the combo display.
            if (this.mLianJIC != 0)
            {
                UIGame.Instance.lianJI.SetLianJIC(this.mLianJIC);
            }
            // From 5 upward, SetMaxLianJI runs on every call after SetLianJIC, so counts of 5 and
            // 6 both show the maximum.
            if (this.mLianJIC >= 5)
            {
                UIGame.Instance.lianJI.SetMaxLianJI();
            }
        }
    }

    public void StartGame()
    {
        // The state changes first, so eventGameState listeners run before eventStart listeners.
        this.SetGameingState(GameingDataSystem.GameingState.Gameing);
        if (this.eventStart != null)
        {
            this.eventStart();
        }
    }

    /// <summary>
    /// Decrypts with encryptKey and parses the text as an int; int.Parse throws FormatException if
    /// the decrypted text is not a whole number.
    /// </summary>
    public int DeCodeToInt(string p_val)
    {
        return int.Parse(Encoders.DecryptDES(p_val, encryptKey));
    }

    /// <summary>
    /// Turns the value into its decimal text (150 becomes "150") and encrypts that; DeCodeToInt
    /// reverses both steps.
    /// </summary>
    public string Encrypt(int p_val)
    {
        return Encoders.EncryptDES(p_val.ToString(), encryptKey);
    }

    /// <summary>
    /// ResetData and ResetData_PassInfiniteLevel set Pauseing, StartGame sets Gameing, and Overing
    /// comes only through SetGameingState.
    /// </summary>
    public enum GameingState
    {
        Pauseing,
        Gameing,
        Overing
    }
}
