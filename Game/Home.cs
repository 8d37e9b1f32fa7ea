/*
 * Base the player must defend. It holds a static instance, creates an HP bar above itself, and
 * loses one HP for each straight bullet whose source is not friendly. When HP reaches zero it
 * reports a failed game and plays a short burst of effects before destroying itself.
 */
using System.Collections;
using UnityEngine;
public class Home:MonoBehaviour{
    /// <summary>
    /// Set in Awake, so a newly loaded Home replaces the previous one as Instance.
    /// </summary>
    static Home instance;

    public GameObject effect;
    public GameObject hpBar;

    HpBar hpValue;

    /// <summary>
    /// With the starting value of 5, five hostile hits end the game.
    /// </summary>
    int hp=5;
    public static Home Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance=this;

        // HP Bar init
        GameObject obj=Instantiate(hpBar,transform.position,Quaternion.identity) as GameObject;
        hpValue=obj.GetComponent<HpBar>();
        // The bar is initialised before hpValue is ever used by the Hp setter.
        hpValue.Init(Hp);
        obj.transform.parent=transform;
        // Parented first, so this offset puts the bar 3 units above the base in its local space.
        obj.transform.localPosition=new Vector3(0,3,0);
    }

    void OnTriggerEnter(Collider _other)
    {
        // Once HP is at zero, further hits are ignored, so Death cannot be started twice.
        if(Hp<=0)
        {
            return;
        }

        if(_other.CompareTag("BulletStraight") && _other.GetComponent<Straight_Bullet>().soure!=EnumData.BulletSource.friendly)
        {
            Hp--;
        }

    }

    public int Hp
    {
        get
        {
            return hp;
        }
        set
        {
            hp=value;
            // Both the bar update and the Death trigger are inside this check, so neither happens
            // if hpValue is unset.
            if(hpValue)
            {
                hpValue.HpValue=value;

                if(hp<=0)
                {
                    StartCoroutine("Death");
                }
            }
        }
    }

    IEnumerator Death()
    {
        GameManager.Instance.GameOver(EnumData.OverKind.Fail);

        // Eight effects 0.3 seconds apart delay the Destroy by about 2.4 seconds. Each effect
        // spawns within 2 units on x and z and 2 to 4 units above the base.
        for(int m=0;m<8;m++)
        {
            Instantiate(effect,new Vector3(transform.position.x+Random.Range(-2f,2f),transform.position.y+Random.Range(2f,4f),transform.position.z+Random.Range(-2f,2f)),Quaternion.identity);
            yield return new WaitForSeconds(0.3f);
        }
        Destroy(gameObject);
    }
}
