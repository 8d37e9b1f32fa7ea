/*
 * Spawns effect prefabs loaded from Resources at a world position and keeps the spawned objects in
 * one list per effect family, so only a few stay alive at once. Awake sets a static instance for
 * other code to use, so Instance is null until that Awake has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectMananger : MonoBehaviour
{
    static EffectMananger instance;

    public static EffectMananger Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// This is a trim threshold, not the list size: the oldest entry is removed only when Count is
    /// greater than 2, so up to three effects stay alive.
    /// </summary>
    private const int deathEffectTop = 2;
    List<GameObject> deathEffectList = new List<GameObject>();
    private const int bulletEffectTop = 2;
    List<GameObject> bulletEffectList = new List<GameObject>();
    void Awake()
    {
        instance = this;
    }

    public void PlayEffect(BulletEffectType p_type, Vector3 p_pos)
    {
        // Trace: at counts 0, 1 and 2 the call adds without trimming, reaching 3; after that, each
        // call destroys index 0 and adds one, which keeps the list at 3.
        if (bulletEffectList.Count > bulletEffectTop)
        {
            Destroy(bulletEffectList[0]);
            bulletEffectList.RemoveAt(0);
        }
        GameObject temp = null;
        switch (p_type)
        {
            case BulletEffectType.bullet_normal:
                temp = Instantiate(Resources.Load("00"), p_pos, Quaternion.identity) as GameObject;
                break;
            case BulletEffectType.bullet_huanYing:
                temp = Instantiate(Resources.Load("tank04bomb01"), p_pos, Quaternion.identity) as GameObject;
                break;
            case BulletEffectType.bullet_huanYing1:
                temp = Instantiate(Resources.Load("tank04bomb02"), p_pos, Quaternion.identity) as GameObject;
                break;
            case BulletEffectType.bullet_feiJi:
                temp = Instantiate(Resources.Load("tank07bomb01"), p_pos, Quaternion.identity) as GameObject;
                break;
            case BulletEffectType.bullet_feiJi1:
                temp = Instantiate(Resources.Load("tank07bomb02"), p_pos, Quaternion.identity) as GameObject;
                break;
        }
        // A type with no matching case leaves temp null, and that null is still added and counts
        // toward the cap.
        bulletEffectList.Add(temp);
    }

    public void PlayEffect(DeathEffectType p_type, Vector3 p_pos)
    {
        if (deathEffectList.Count > deathEffectTop)
        {
            Destroy(deathEffectList[0]);
            deathEffectList.RemoveAt(0);
        }
        GameObject temp = null;
        switch (p_type)
        {
            case DeathEffectType.death_normal:
                break;
        }
        deathEffectList.Add(temp);
    }
}
