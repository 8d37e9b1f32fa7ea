/*
 * Breakable box that, when hit by a straight bullet, plays an explosion effect, hides itself and
 * drops coins by denomination; _die limits each activation to one hit, and OnEnable clears it.
 */
using UnityEngine;

public class Box : MonoBehaviour {

    /// <summary>
    /// 木桩死亡时爆炸效果
    /// </summary>
    public GameObject effect_MuTou;

    /// <summary>
    /// 金币
    /// </summary>
    public GameObject goldCoin;

    /// <summary>
    /// 银币
    /// </summary>
    public GameObject silverCoin;

    /// <summary>
    /// 铜钱
    /// </summary>
    public GameObject copperCoin;

    /// <summary>
    /// 掉落金币数量
    /// </summary>
    private int goldCount;

    /// <summary>
    /// 摧毁待命
    /// </summary>
    private bool _die =false;

    #region cycle

    void Start() {
    }

    /// <summary>
    /// 被激活时执行
    /// </summary>
    void OnEnable()
    {
        // Cleared on each enable so a box reused through SetActive can break again.
        _die = false;
    }
    #endregion

    void OnTriggerEnter(Collider _other) {
        if (_die)
            return;

        if (_other.CompareTag("BulletStraight"))
        {
            // Set first so further trigger events before deactivation are ignored.
            _die = true;

            Instantiate(effect_MuTou, transform.position, Quaternion.identity);

            Settlement();

            // Only friendly bullets count toward the level task tally.
            if (_other.GetComponent<Bullet>().soure == EnumData.BulletSource.friendly)
            {
                LevelData.TaskRecord_MuXiangZiCount++;
            } 
        }
    }

    /// <summary>
    /// Hides the box with the effect but drops no coins and adds no tally.
    /// </summary>
    public void Des() {
        Instantiate(effect_MuTou, transform.position, Quaternion.identity);
        gameObject.SetActive(false);
    }
    
    /// <summary>
    /// 死亡结算
    /// </summary>
    void Settlement() {
        gameObject.SetActive(false);
        // Any missing coin prefab skips all drops.
        if (copperCoin == null || goldCoin == null || silverCoin == null)
            return;
        // gold
        for (int i = 0; i < goldCount / 10; i++)
        {
            Instantiate(goldCoin, new Vector3(transform.position.x, transform.position.y + 2, transform.position.z), Quaternion.identity);
        }
        // silver
        for (int i = 0; i < (goldCount % 10) / 5; i++)
        {
            Instantiate(silverCoin, new Vector3(transform.position.x, transform.position.y + 2, transform.position.z), Quaternion.identity);
        }
        // copper
        for (int i = 0; i < (goldCount % 10) % 5; i++)
        {
            Instantiate(copperCoin, new Vector3(transform.position.x, transform.position.y + 2, transform.position.z), Quaternion.identity);

        }
    }
        
}
