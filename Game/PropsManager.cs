/*
 * Applies the effects of picked-up props and reverses the timed ones. PropOpen updates the prompt,
 * applies the effect for the kind, then always starts PropEnd. For timed kinds, PropEnd waits out
 * the duration and undoes the effect; other kinds finish at once. Awake caches the PropTieQiao of
 * each object tagged Rampart.
 */
using UnityEngine;
using System.Collections;

public class PropsManager : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites this, so Instance returns the most recently awakened manager.
    /// </summary>
    private static PropsManager instance;

    private GameObject[] tieboxs;
    private PropTieQiao[] tieqiaoboxs;
    /// <summary>
    /// Durations in seconds: time stop is dj007, BaoHuZhao is dj006, TieQiao is dj008 and KuangBao
    /// is dj002.
    /// </summary>
    private float TimeStopTime = 20;
    private float BaoHuZhaoTime = 20;
    private float TieQiaoTime = 20;
    private float KuangBaoTime = 10;
    public static PropsManager Instance
    {
        get { return instance; }
    }
    void Awake()
    {
        instance = this;
        tieboxs = GameObject.FindGameObjectsWithTag("Rampart");
        // Parallel to tieboxs: a Rampart object without PropTieQiao leaves a null entry at the
        // same index.
        tieqiaoboxs = new PropTieQiao[tieboxs.Length];
        for(int i = 0; i < tieboxs.Length; i++)
        {
            tieqiaoboxs[i] = tieboxs[i].GetComponent<PropTieQiao>();
        }
    }
    public void PropOpen(PropKind p_kind, Hero p_hero)
    {
        UIGame.Instance.UpdatePropPrompt(p_kind);

        switch (p_kind)
        {
            case PropKind.dj001: LevelData.TaskRecord_PropXueBaoCount++;//任务计数
                // Heals half of maxHp, truncated; for example, maxHp 101 heals 50.
                p_hero.Hp += (int)(p_hero.maxHp * 0.5f); break;
            case PropKind.dj002: p_hero.KuangBaoStart(); GameBTManager.Instance.kuangBao = true; break;//醉不归天翔
            case PropKind.dj003: GameBTManager.Instance.SkillMax(); break;//白鹿必杀值满值
            case PropKind.dj004: UIGame.Instance.BiShaCDEndCallback(); break;//白鹿必杀cd清0
            case PropKind.dj005: UIGame.Instance.lianJI.SetMaxLianJI(); break;//醉不归连击值满
            case PropKind.dj006: p_hero.BaoHuZhaoStart(); break;//醉不归护罩
            // Time stop reaches only the enemies listed at pickup that have an NpcAI.
            case PropKind.dj007:
                for (int i = 0; i < GameManager.Instance.Enemys.Count; i++)
                {
                    if (GameManager.Instance.Enemys[i].GetComponent<NpcAI>())
                    {
                        GameManager.Instance.Enemys[i].GetComponent<NpcAI>().TimeStopStart();
                    }
                }
                break;
                //时间暂停
            case PropKind.dj008: 
                for (int i = 0; i < tieqiaoboxs.Length; i++)
                {
                    tieqiaoboxs[i].OpenTieBox();
                }
                break;
                //防御堡垒(铁质)
        }

        // Each pickup starts its own PropEnd. A second pickup of the same kind does not extend the
        // first pickup's timer.
        StartCoroutine(PropEnd(p_kind, p_hero));
    }


    IEnumerator PropEnd(PropKind p_kind, Hero p_hero)
    {
        switch (p_kind)
        {
            case PropKind.dj002: 
                yield return new WaitForSeconds(KuangBaoTime); p_hero.KuangBaoEnd(); GameBTManager.Instance.kuangBao
                    = false; break;
            case PropKind.dj006: yield return new WaitForSeconds(BaoHuZhaoTime); p_hero.BaoHuZhaoEnd(); break;
            case PropKind.dj007:
                yield return new WaitForSeconds(TimeStopTime);
                // Ends time stop for whoever is listed after the wait, which may not match the set
                // it started on.
                for (int i = 0; i < GameManager.Instance.Enemys.Count; i++)
                {
                    if (GameManager.Instance.Enemys[i].GetComponent<NpcAI>())
                    {
                        GameManager.Instance.Enemys[i].GetComponent<NpcAI>().TimeStopEnd();
                    }
                }
                break;
            case PropKind.dj008:
                yield return new WaitForSeconds(TieQiaoTime);
                for(int i = 0; i < tieqiaoboxs.Length; i++)
                {
                    tieqiaoboxs[i].CloseTieBox();
                }
                break;
        }
    }
}
