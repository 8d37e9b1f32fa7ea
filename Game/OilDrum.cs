/*
 * A barrel that explodes when hit by a straight bullet whose source is not enemy. Bomb runs once:
 * it plays the sound and effect and hides the mesh. After 0.2 s it breaks boxes, damages NPCs and
 * sets off other barrels within atkRange, then disables itself.
 */
using UnityEngine;
using System.Collections;

public class OilDrum : MonoBehaviour {

    private NpcInfo m_info;

    private Object _audio;
    private Object _effect;

    void Start()
    {
        // An atkRange above 4 selects the large-drum NpcInfo, and the default of 2 selects the
        // small one. The selected NpcInfo decides which explosion effect is loaded.
        if (atkRange > 4)
        {
            m_info = God.Instance.npcM.GetInfo(NpcKind.daYouTong);
        }
        else
        {
            m_info = God.Instance.npcM.GetInfo(NpcKind.youTong);
        }

        _audio = Resources.Load("Audio/bomb_killall");
        _effect = Resources.Load("bombEffect/" + m_info.tankBzEffectId);
    }

    void OnTriggerEnter(Collider _other)
    {
        if (_other.CompareTag("BulletStraight") && _other.GetComponent<Straight_Bullet>().soure != EnumData.BulletSource.enemy)
        {
            Bomb();
        }
    }
   
    public float atkRange = 2f;
     private bool t_tempBombRec =false;
    /// <summary>
    /// The flag makes repeat calls do nothing, which stops chained drums from setting each other
    /// off again.
    /// </summary>
    public void Bomb()
    {
      
        if (t_tempBombRec == true)
        {
            return;
        }
        t_tempBombRec = true;

     

            AudioManager.Instance.Play(_audio as AudioClip, God.Instance.transform, 0.7f, false).Play();
            Instantiate(_effect, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
            StartCoroutine(BombRound());
            transform.GetComponent<MeshRenderer>().enabled = false;
        
    }


    private IEnumerator BombRound()
    {
        // Targets are gathered before the 0.2 s wait, so objects that arrive later are missed.
        // Each entry is checked again because it may be destroyed during the wait.
        Collider[] _colliders_bomb = Physics.OverlapSphere(transform.position, atkRange);
        if (_colliders_bomb != null)
        {
            yield return new WaitForSeconds(0.2f);
            for (int i = 0; i < _colliders_bomb.Length; i++)
            {
                if (_colliders_bomb[i])
                {
                    if (_colliders_bomb[i].gameObject.CompareTag("BO_box"))
                    {
                        if (_colliders_bomb[i].gameObject.GetComponent<Box>())
                            _colliders_bomb[i].gameObject.GetComponent<Box>().Des();
                    }
                    else if (_colliders_bomb[i].gameObject.CompareTag("Npc") && _colliders_bomb[i].gameObject.GetComponent<NpcAI>() )
                    {
                        // Damage is three times the main hero's atk no matter who shot the drum;
                        // for example, atk 50 removes 150 hp.
                        _colliders_bomb[i].gameObject.GetComponent<NpcAI>().Hp -= HeroManager.Instance.mainHero.atk * 3;
                    }
                    // This drum is inside its own overlap too, but its own Bomb call returns at
                    // once.
                    if (_colliders_bomb[i].gameObject.GetComponent<OilDrum>() &&
                        _colliders_bomb[i].gameObject.GetComponent<OilDrum>().gameObject.activeSelf)
                    {
                        _colliders_bomb[i].gameObject.GetComponent<OilDrum>().Bomb();
                    }
                }
            }
        }
        gameObject.SetActive(false);
    }
}
