/*
 * Plays a short intro animation before a PVP match: it pauses the game state, slides two item
 * sprites on each side into place, shows two tank icons, scrolls decorative speed bars, then
 * slides both sides off and restores the running state before destroying itself. Start looks up
 * child transforms by name and starts the first tweens. The later stages are chained through
 * Invoke delays: 0.2 s to Left01Finish, 0.5 s to Left02Finish, 0.5 s to CloseEffect and 0.5 s to
 * DestroyEffect, with each delay matching the tween time started just before it. Update runs on
 * its own every frame, moving the speed bars left and respawning them on the right.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPVPEffect : MonoBehaviour
{
    Transform left;
    Transform right;

    Transform left01;
    Transform left02;
    Transform right01;
    Transform right02;

    Transform font_bianShen;
    
    Transform leftStartPoint;
    Transform leftEndPoint;

	Transform left_ItemStartPoint;
	Transform left_ItemEndPoint;
	
    Transform rightStartPoint;
    Transform rightEndPoint;

	Transform right_ItemStartPoint;
	Transform right_ItemEndPoint;

    /// <summary>
    /// Parallel lists: speedBarSpeed[i] is the per-second speed for speedBars[i], and both are
    /// filled in the same loop so their indices line up.
    /// </summary>
    List<Transform> speedBars = new List<Transform>();
    List<float> speedBarSpeed = new List<float>();

    void Start()
    {
        // The game state stays paused for the whole effect and is set back to running only in
        // DestroyEffect.
        GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Pauseing);

        Transform speedBarParent = transform.FindChild("Container_speedBar");

        left = transform.FindChild("Container_left");
        right = transform.FindChild("Container_right");

        left01 = left.FindChild("Sprite_01");
        left02 = left.FindChild("Sprite_02");
		
        right01 = right.FindChild("Sprite_01");
        right02 = right.FindChild("Sprite_02");

        font_bianShen = transform.FindChild("font_bianshen");
        
        leftStartPoint = transform.FindChild("leftStart");
        leftEndPoint = transform.FindChild("leftEnd");

        rightStartPoint = transform.FindChild("rightStart");
        rightEndPoint = transform.FindChild("rightEnd");

		left_ItemStartPoint = left.FindChild("leftStart");
		left_ItemEndPoint = left.FindChild("leftEnd");
		
		right_ItemStartPoint = right.FindChild("rightStart");
		right_ItemEndPoint = right.FindChild("rightEnd");

		for(int i = 0 ;i < speedBarParent.childCount;i ++)
        {
            speedBars.Add(speedBarParent.GetChild(i));
            // Bars start off to the right. The int overload gives x in 500..599, and the float
            // overload gives a height anywhere in -300..300.
            speedBarParent.GetChild(i).localPosition = new Vector3(Random.Range(500,600),Random.Range(-300f, 300f),0);

            // The int overload makes the speed one of 5..14.
            speedBarSpeed.Add(Random.Range(5, 15));
        }

        // Both side containers start centred; CloseEffect later tweens them out to the leftEnd and
        // rightEnd markers.
        left.localPosition = Vector3.zero;
        right.localPosition = Vector3.zero;

		// All four item sprites start at their side's start marker. The 01 sprites move first, and
		// the 02 sprites follow after the 0.2 s stage.
		left01.localPosition = left_ItemStartPoint.localPosition;
		left02.localPosition = left_ItemStartPoint.localPosition;
		right01.localPosition = right_ItemStartPoint.localPosition;
		right02.localPosition = right_ItemStartPoint.localPosition;

        font_bianShen.localPosition = new Vector3(0, -500, 0);

        // right02 shows the icon for the rival's tank kind from pvpInfo, and left02 shows the
        // result of TankIco's parameterless overload.
        right02.GetChild(0).GetComponent<UISprite>().spriteName = SkillSystem.Instance.TankIco(God.Instance.pvpInfo.pvpRival.tank.kind);
        left02.GetChild(0).GetComponent<UISprite>().spriteName = SkillSystem.Instance.TankIco();

		// iTween "position" without islocal is a world-space target, so the end markers' world
		// positions are passed here, while the start positions were copied as local positions.
		iTween.MoveTo(left01.gameObject,iTween.Hash("position",left_ItemEndPoint.position,"time",0.2f));
		iTween.MoveTo(right01.gameObject,iTween.Hash("position",right_ItemEndPoint.position,"time",0.2f));
        iTween.MoveTo(font_bianShen.gameObject, iTween.Hash("position", transform.position, "time", 0.2f));

        // 0.2 s matches the tween time above, so the next stage begins as the first sprites
        // arrive.
        Invoke("Left01Finish", 0.2f);

		AudioManager.Instance.Play(Resources.Load("Audio/MissionStart") as AudioClip,transform,false).Play();
    }

    void Left01Finish()
    {
        // The Skill_show instance is parented under this effect, so it is destroyed along with it
        // in DestroyEffect.
        GameObject effect = Instantiate(Resources.Load("Skill_show"),Vector3.zero,Quaternion.identity) as GameObject;
        effect.transform.parent = transform;
        effect.transform.localPosition = Vector3.zero;
        effect.transform.localScale = Vector3.one;

		iTween.MoveTo(left02.gameObject,iTween.Hash("position",left_ItemEndPoint.position,"time",0.5f));
		iTween.MoveTo(right02.gameObject,iTween.Hash("position",right_ItemEndPoint.position,"time",0.5f));
        Invoke("Left02Finish", 0.5f);
    }

    void Left02Finish()
    {
        // Holds the finished pose for 0.5 s before both sides slide out.
        Invoke("CloseEffect", 0.5f);
    }

    void CloseEffect()
    {
        iTween.MoveTo(left.gameObject, iTween.Hash("position", leftEndPoint.position, "time", 0.5f));
        iTween.MoveTo(right.gameObject, iTween.Hash("position", rightEndPoint.position, "time", 0.5f));

        Invoke("DestroyEffect", 0.5f);
    }

    void DestroyEffect()
    {
        // Restores the running state that Start paused, then removes the whole effect hierarchy.
        GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Gameing);
        Destroy(gameObject);
    }
	void Update()
    {
        for (int i = 0; i < speedBars.Count; i++)
        {
            speedBars[i].Translate(Vector3.left * speedBarSpeed[i] * Time.deltaTime);

            // Once a bar passes x -500, it is moved back to x 500..699 and given a new speed. Even
            // indices go to the lower half (-400..-1) and odd indices to the upper half (0..399),
            // so respawned bars cover both halves.
            if (speedBars[i].localPosition.x < -500)
            {
                if (i % 2 == 0)
                {
                    speedBars[i].localPosition = new Vector3(Random.Range(500, 700), Random.Range(-400, 0), 0);
                }
                else
                {
                    speedBars[i].localPosition = new Vector3(Random.Range(500, 700), Random.Range(0, 400), 0);
                }

                speedBarSpeed[i] =  Random.Range(5, 15);
            }
        }
    }
}
