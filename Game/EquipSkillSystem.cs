/*
 * Merges the skills of the four currently equipped parts into one SkillData per skill type,
 * counting the parts and summing their pr, time and addval.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipSkillSystem : MonoBehaviour{

    public static Dictionary<SkillType,SkillData> GetEquipSkill()
    { 
        Dictionary<SkillType,SkillData> dic=new Dictionary<SkillType,SkillData>();
        List<Equip> list=new List<Equip>();

        list.Add(ModelEquip.Instance.CurrentCannon());
        list.Add(ModelEquip.Instance.CurrentArmoured());
        list.Add(ModelEquip.Instance.CurrentTrack());
        list.Add(ModelEquip.Instance.CurrentBarrel());

        for(int i=0;i<list.Count;++i){
            // A part whose emailId has no skill record adds nothing.
            if(XmlManager.equipSkillDat.data.ContainsKey(list[i].emailId)){
                EquipSkillDat dat=XmlManager.equipSkillDat.data[list[i].emailId];
                // Records of type 0 are skipped and create no entry.
                if(dat.type==0){
                    continue;
                }
                SkillType type=(SkillType)dat.type;
                if(!dic.ContainsKey(type)){
                    dic.Add(type,new SkillData());
                }
                // suit counts the parts that share this type, so it ranges from 1 to 4.
                dic[type].suit++;
                dic[type].type=type;
                dic[type].pr+=dat.pr;
                dic[type].time+=dat.time;
                dic[type].addval+=dat.addval;
                // This replaces the value rather than adding to it. With two matching parts,
                // addval ends as doubleCom. A third part's addval is added, then overwritten by
                // tribleCom. The suit row comes from the current part's suitid.
                if(XmlManager.suitSkillDat.data.ContainsKey(dat.suitid.ToString()) && dic[type].suit>1){
                    SuitSkillDat suitDat=XmlManager.suitSkillDat.data[dat.suitid.ToString()];
                    switch (dic[type].suit){
                        case 2:
                            dic[type].addval=suitDat.doubleCom;
                            break;
                        case 3:
                            dic[type].addval=suitDat.tribleCom;
                            break;
                        case 4:
                            dic[type].addval=suitDat.ultraCom;
                            break;                      
                    }
                }
                
            }
        }

        // Types that no part contributed to have no key.
        return dic;
    }
}
