/*
 * Turns left-mouse input into hero actions. Input is ignored outside the playing state unless
 * combo mode (mLianJIing) is on, and while the pointer is over a UI object. A press goes to
 * ClickCiBaoTa first and falls back to ClickMove, and holding the button calls ClickMove again
 * every frame. ClickMove raycasts from the main camera: tagged hits become hero targets or combo
 * strikes, and floor hits move the TargetPointEffect marker.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {

    private RaycastHit hit;
    /// <summary>
    /// Mask for clickable targets; layerOfFloor is raycast only when this mask gets no hit, and
    /// layerOfPaoTa is used only by ClickCiBaoTa.
    /// </summary>
    public LayerMask layer;
    public LayerMask layerOfPaoTa;
    public LayerMask layerOfFloor;
    private Ray ray;

    //连击敌人
    GameObject t_lianJiTarget = null;

    void Update()
    {
        //非游戏状态 非连击状态 不可操控
        if (GameingDataSystem.Instance.mGameingState != GameingDataSystem.GameingState.Gameing && !GameingDataSystem.Instance.mLianJIing)
        {
            return;
        }

        //是否处于UI上
        if (UICamera.hoveredObject!=null)
        {            
            return;
        }

        // Runs on held frames after the first, so dragging keeps retargeting or moving the marker;
        // the press frame itself goes through the branch below.
        if (Input.GetMouseButton(0)&&!Input.GetMouseButtonDown(0))
        {            
            ClickMove(Input.mousePosition);
        }

        if (Input.GetMouseButtonDown(0) )
        {
            if (!ClickCiBaoTa(Input.mousePosition))
            {
                ClickMove(Input.mousePosition);
            }
        }

        if (Input.GetMouseButtonUp(0))
        {            
            // Releasing the button unlocks combo strikes so the next press can hit again.
            t_lianJiTarget = null;
        }
    }

    private void ClickMove(Vector3 _point)
    {
        if (!Camera.main )
        {
            return;
        }

        //是否有摇杆控制
        if (UserData.Instance.IsJoystickControl())
        {
            return;
        }
        
        ray = Camera.main.ScreenPointToRay(_point);
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, layer))
        {
            // A collider tagged Untagged on this layer is skipped, and because the floor raycast
            // sits in the outer else, it also blocks the floor marker.
            if (!hit.collider.CompareTag("Untagged"))
            {
               
                //连击状态                
                if (GameingDataSystem.Instance.mLianJIing)
                {                   
                    //敌人类型
                    if (hit.collider.CompareTag("Npc"))
                    {
                        // One strike per lock: the target is set here and cleared only on release
                        // or on a tagged non-Npc hit, so holding over Npcs strikes once.
                        if (t_lianJiTarget == null)
                        {                            
                            t_lianJiTarget = hit.collider.gameObject;                            


                            Vector3 _fangXiang = new Vector3(hit.collider.transform.position.x, hit.collider.transform.position.y + 1f, hit.collider.transform.position.z);
                            Instantiate(Resources.Load("SkillEffect/Touch_1"), _fangXiang, Quaternion.identity);


                            //雷电连击
                            if (hit.collider.GetComponent<NpcAI>())
                            {
                                // Half the hero's atk, truncated: atk 25 gives 12. Only the first
                                // of NpcAI, DiaoBao or GuangLingTa found on the collider takes
                                // damage.
                                hit.collider.GetComponent<NpcAI>().Hp -= (int)(HeroManager.Instance.mainHero.atk * 0.5f);
                            }
                            else if (hit.collider.GetComponent<DiaoBao>())
                            {
                                hit.collider.GetComponent<DiaoBao>().Hp -= (int)(HeroManager.Instance.mainHero.atk * 0.5f);                                
                            }
                            else if (hit.collider.GetComponent<GuangLingTa>())//光灵塔
                            {
                                hit.collider.GetComponent<GuangLingTa>().Hp -= (int)(HeroManager.Instance.mainHero.atk * 0.5f);
                            }
                                
                        }

                    }
                    else
                    {
                        t_lianJiTarget = null;
                    }
                }
                else
                {
                    t_lianJiTarget = null;


                    //英雄位置与目标点之间的距离
                    if (Vector3.Distance(HeroManager.Instance.mainHero.transform.position, hit.transform.position) <= 14f)
                    {
                        HeroManager.Instance.mainHero.targetEnemy = hit.transform;
                        HeroManager.Instance.mainHero.targetEnemyTemp = null;
                    }
                    else
                    {
                        HeroManager.Instance.mainHero.targetEnemyTemp = hit.transform;
                        TargetPointEffect.Instance.SetPosition(hit.transform.position);
                    }
                }
            }
        }
        else
        {
            // Fallback when nothing on layer is hit: the floor point gets the marker, except in
            // combo mode.
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerOfFloor))
            {
                if (!GameingDataSystem.Instance.mLianJIing)
                {
                    TargetPointEffect.Instance.SetPosition(hit.point);
                }

            }
        }
    }

    private bool ClickCiBaoTa(Vector3 _point)
    {
        if (!Camera.main)
        {
            return false;
        }

        ray = Camera.main.ScreenPointToRay(_point);

        if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerOfPaoTa))
        {
        }

        return false;
    }
}
