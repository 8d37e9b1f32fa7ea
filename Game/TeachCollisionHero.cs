/*
 * Trigger zone that hides itself when an object tagged Hero enters, then starts the tutorial
 * dialogue numbered by index.
 */
using UnityEngine;

public class TeachCollisionHero : MonoBehaviour
{
    public int index;

    void OnTriggerEnter(Collider _other)
    {
        if (_other.CompareTag("Hero"))
        {
            // Index 8 first bans input and marks the hero's position. After 2.3 seconds,
            // TeachBegin starts the dialogue and lifts the ban.
            if (index == 8)
            {
                Invoke("TeachBegin", 2.3f);
                gameObject.SetActive(false);
                TargetPointEffect.Instance.SetPosition(HeroManager.Instance.mainHero.transform.position);
                M_UIInputBan.Instance.Open();
            }
            else
            {
                UISay.Instance.SetKind_teach(index);
                gameObject.SetActive(false);
            }
        }
    }

    void TeachBegin()
    {
        UISay.Instance.SetKind_teach(index);
        M_UIInputBan.Instance.Close();
    }
}
