/*
 * Plays a short timed overlay that pauses the game, slides two pairs of tank icons and a caption
 * into view, spawns a skill prefab, slides the panels away, then resumes play and destroys itself.
 * Start lays out every piece and starts the first tweens, and each later stage is queued with
 * Invoke after a delay equal to the running tween's duration, so the steps run in order: 0.2 s,
 * 0.5 s, a 0.5 s hold, then 0.5 s. Meanwhile Update scrolls the speed bars leftward and recycles
 * them on the right.
 */
using UnityEngine;
using System.Collections.Generic;
public class UIBianShenEffect : MonoBehaviour {

    Transform left, right;
    Transform left01, left02, right01, right02;

    Transform font_bianShen;

    Transform leftStartPoint, leftEndPoint, left_ItemStartPoint, left_ItemEndPoint;
    Transform rightStartPoint, rightEndPoint, right_ItemStartPoint, right_ItemEndPoint;

    /// <summary>
    /// Parallel to speedBarSpeed: the bar at index i moves at speedBarSpeed[i].
    /// </summary>
    List<Transform> speedBars = new List<Transform>();
    List<float> speedBarSpeed = new List<float>();
	// Use this for initialization
	void Start () {
        // The pause set here is lifted only in DestroyEffect at the end of the sequence.
        GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Pauseing);
        Transform speedBarContain = transform.FindChild("Container_speedBar");
        left = transform.FindChild("Container_left");
        right = transform.FindChild("Container_right");
        left01 = left.FindChild("Sprite_01"); left02 = left.FindChild("Sprite_02");
        right01 = right.FindChild("Sprite_01"); right02 = right.FindChild("Sprite_02");
        font_bianShen = transform.FindChild("font_bianshen");
        leftStartPoint = transform.FindChild("leftStart");
        leftEndPoint = transform.FindChild("leftEnd");
        rightStartPoint = transform.FindChild("rightStart");
        rightEndPoint = transform.FindChild("rightEnd");

        left_ItemStartPoint = left.FindChild("leftStart");
        left_ItemEndPoint = left.FindChild("leftEnd");

        right_ItemStartPoint = right.FindChild("rightStart");
        right_ItemEndPoint = right.FindChild("rightEnd");

        for (int i = 0; i < speedBarContain.childCount; i++)
        {
            speedBars.Add(speedBarContain.GetChild(i));
            // The int overload of Random.Range excludes its maximum, so x starts at 500–599; y is
            // a float in -300..300.
            speedBarContain.GetChild(i).localPosition = new Vector3(Random.Range(500, 600), Random.Range(-300f, 300f), 0);
            // Speed is an int from 5 to 14, stored as a float.
            speedBarSpeed.Add(Random.Range(5, 15));
        }

        left.localPosition = Vector3.zero;
        right.localPosition = Vector3.zero;
        // Both sprites on each side start at that side's item start point and overlap until their
        // tweens move them apart.
        left01.localPosition = left_ItemStartPoint.localPosition;
        left02.localPosition = left_ItemStartPoint.localPosition;
        right01.localPosition = right_ItemStartPoint.localPosition;
        right02.localPosition = right_ItemStartPoint.localPosition;
        
        font_bianShen.localPosition = new Vector3(0, -500, 0);

        right02.GetChild(0).GetComponent<UISprite>().spriteName = SkillSystem.Instance.TankIco();
        // The right icon uses TankIco() with no argument; the left one shows the icon for
        // bianShenTank.
        left02.GetChild(0).GetComponent<UISprite>().spriteName = SkillSystem.Instance.TankIco(GameingDataSystem.Instance.bianShenTank);

        // iTween "position" is in world space, so the end points are passed by .position, while
        // the start layout above used localPosition.
        iTween.MoveTo(left01.gameObject, iTween.Hash("position", left_ItemEndPoint.position, "time", 0.2f));
        iTween.MoveTo(right01.gameObject, iTween.Hash("position", right_ItemEndPoint.position, "time", 0.2f));
        iTween.MoveTo(font_bianShen.gameObject, iTween.Hash("position", transform.position, "time", 0.2f));
        // The delay matches the 0.2 s tweens, so the next stage begins as they finish.
        Invoke("Left01Finish", 0.2f);
        AudioManager.Instance.Play(Resources.Load("Audio/MissionStart") as AudioClip, transform, false).Play();
	}

    void Left01Finish()
    {
        GameObject showObj = Instantiate(Resources.Load("Skill_show"), Vector3.zero, Quaternion.identity) as GameObject;
        showObj.transform.parent = transform;
        showObj.transform.localPosition = Vector3.zero;
        showObj.transform.localScale = Vector3.one;

        iTween.MoveTo(left02.gameObject, iTween.Hash("position", left_ItemEndPoint.position, "time", 0.5f));
        iTween.MoveTo(right02.gameObject, iTween.Hash("position", right_ItemEndPoint.position, "time", 0.5f));
        Invoke("Left02Finish", 0.5f);
    }

    void Left02Finish()
    {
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
        GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Gameing);
        // Destroying the object also cancels its Update scrolling.
        Destroy(gameObject);
    }
	// Update is called once per frame
	void Update () {
        for (int i = 0; i < speedBars.Count; ++i)
        {
            // Each frame a bar moves left by its speed times deltaTime; a speed of 10 covers 10
            // units per second.
            speedBars[i].Translate(Vector3.left * speedBarSpeed[i] * Time.deltaTime);
            if (speedBars[i].localPosition.x < -500)
            {
                // A bar that passes x = -500 respawns at x 500–699; even indices take y -400..-1
                // and odd ones 0..399, which keeps the bars split between the lower and upper
                // halves.
                if (i % 2 == 0)
                    speedBars[i].localPosition = new Vector3(Random.Range(0, 200) + 500, Random.Range(-400, 0), 0);
                else
                    speedBars[i].localPosition = new Vector3(Random.Range(0, 200) + 500, Random.Range(0, 400), 0);
                speedBarSpeed[i] = Random.Range(5, 15);
            }
        }

	}
}
