/*
 * Drives one enemy's behaviour on top of the NpcAI component on the same object, using the kinds
 * stored by Init. Start subscribes to NpcAI's range and HP events, which move NpcAI.curState
 * through SetState; Update, while the game is Gameing and a main hero exists, runs the branch for
 * that state and kind. In GongJi the attack comes each frame from _curAib, which for bosses
 * switches attacks by HP thresholds, the Ftimer clock and the kai flag that the boss cases flip.
 * Shots leave from bulletPoint via NpcAI.OpenFire, re-aimed by the spread helpers before each
 * shot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NormalAI : MonoBehaviour {
    private Transform _transform;
    /// <summary>
    /// Position captured in Start; aia002 wandering turns around once it is more than xunLuoRange
    /// from here.
    /// </summary>
    private Vector3 _initPos;
    private NpcAI _ai;
    private AIAKind _aia;
    /// <summary>
    /// The three half-size copies made by Teshu.
    /// </summary>
    GameObject clone1 = null;
    GameObject clone2 = null;
    GameObject clone3 = null;
    /// <summary>
    /// Set true on the copies Teshu makes, so their aib_boss002 case never splits them again.
    /// </summary>
    public bool fenshen = false;
    /// <summary>
    /// While true, SetState puts GongJi in place of whatever state is asked for, so range events
    /// cannot break off a spin; the boss001 and boss004 spin phases set and clear it.
    /// </summary>
    bool skill = false;
    private AIBKind _aib;
    private AICKind _aic;
    private AIDKind _aid;
    /// <summary>
    /// Seconds since the last shot through OpenFireAI, checked against _ai.fireCd and zeroed on
    /// each shot.
    /// </summary>
    private float _fireTimer;
    /// <summary>
    /// Remaining navmesh distance from the previous frame; if it has not changed, the agent is
    /// taken to be stuck or arrived and a new destination is set.
    /// </summary>
    private float _nmaDis;
    /// <summary>
    /// Which of the four corners IndexPos hands out next, cycling 0, 1, 2, 3.
    /// </summary>
    private int _RandomPosIndex;
    /// <summary>
    /// Seconds spent in GongJi; _curAib and the boss cases both read and reset it, so it times both
    /// the 5-second draw and the 3-second spin.
    /// </summary>
    float Ftimer = 0f;
    /// <summary>
    /// One cooldown counter shared by aib007 to aib0010 and the boss cases, so time spent in one
    /// case counts toward the next.
    /// </summary>
    float timer = 0f;
    /// <summary>
    /// Ftimer value after which boss001 and boss004 draw a new attack.
    /// </summary>
    float FJtimer = 5f;
    /// <summary>
    /// Boss phase flag: true lets _curAib give the idle attack (aib007 or aib0010), false holds the
    /// boss attack; boss002 clears it once its split fires.
    /// </summary>
    bool kai = true;
    /// <summary>
    /// Frames of growth so far in HpChange; scale is 1 + growCount * 0.001.
    /// </summary>
    int growCount = 1;
    Vector3 zhizhu1;
    Vector3 zhizhu2;
    Vector3 zhizhu3;
    /// <summary>
    /// Eight fixed world rotations that AIOfFireY fires along, built in Start.
    /// </summary>
    List<Vector3> kaihuoY = null;
    /// <summary>
    /// Scratch angle; Start advances its y in place while building kaihuoY, and AIOfFireY
    /// overwrites it.
    /// </summary>
    Vector3 tempAngle;
    /// <summary>
    /// Null means no boss pattern, so _curAib returns _aib as is.
    /// </summary>
    AIBKind _aib_boss = AIBKind.Null;
    /// <summary>
    /// Attack actually used each GongJi frame; reading it has side effects (resetting Ftimer,
    /// clearing kai), so it should be read only once per frame.
    /// </summary>
    private AIBKind _curAib {
        get {
            if (_aib_boss != AIBKind.Null) {
                if (_aib_boss == AIBKind.aib_boss001) {
                    // Example: after 5 s of aib007, Ftimer passes FJtimer, is zeroed, and
                    // Random.Range(0, 2) gives 0 or 1 with equal odds; 1 starts the spin, while 0
                    // runs aib006 for this one frame only, since the next read sees Ftimer near
                    // zero and kai true and returns aib007.
                    if (Ftimer > FJtimer) {
                        Ftimer = 0;
                        return UnityEngine.Random.Range(0, 2) > 0 ? AIBKind.aib_boss001 : AIBKind.aib006;
                    } else {
                        // kai is false only while the spin runs, which keeps it going until the
                        // aib_boss001 case restores kai after 3 s.
                        if (kai) {
                            return AIBKind.aib007;
                        } else
                            return AIBKind.aib_boss001;
                    }



                }
                if (_aib_boss == AIBKind.aib_boss002) {
                    // Below half HP the split attack is handed out once, on the frame kai is still
                    // true; every later read gives aib008.
                    if (_ai.Hp < _ai.maxHp * 0.5f) {
                        if (kai) {
                            kai = false;
                            return AIBKind.aib_boss002;
                        } else return AIBKind.aib008;

                    }
                    return AIBKind.aib008;


                }
                if (_aib_boss == AIBKind.aib_boss003) {
                    // Once HP drops below 99 percent of maxHp the growth phase is returned; at or
                    // near full HP it fires aib009 volleys.
                    if (_ai.Hp < _ai.maxHp * 0.99f)
                        return AIBKind.aib_boss003;
                    return AIBKind.aib009;
                }
                if (_aib_boss == AIBKind.aib_boss004) {
                    // Same draw as boss001 every FJtimer seconds, choosing aib_boss004 or aib009;
                    // while kai is true in between, aib0010 bursts run.
                    if (Ftimer > FJtimer) {
                        Ftimer = 0;
                        return UnityEngine.Random.Range(0, 2) > 0 ? AIBKind.aib_boss004 : AIBKind.aib009;
                    } else {
                        if (kai)
                            return AIBKind.aib0010;
                        else return AIBKind.aib_boss004;
                    }
                }

            }
            // Non-boss enemies, and boss kinds matching none of the checks above, use the kind set
            // by Init.
            return _aib;
        }
    }
    bool key = true;
    /// <summary>
    /// Stores the behaviour kinds; Teshu calls it on fresh copies so they repeat this enemy's
    /// behaviour, and the values take effect on the next Update.
    /// </summary>
    public void Init(AIAKind p_aia, AIBKind p_aib, AIBKind p_aib_boss, AICKind p_aic, AIDKind p_aid) {
        _aia = p_aia;
        _aib = p_aib;
        _aib_boss = p_aib_boss;
        _aic = p_aic;
        _aid = p_aid;
    }

    /// <summary>
    /// Needs an NpcAI on the same object; subscribing these handlers is what lets NpcAI's range and
    /// HP events drive state changes.
    /// </summary>
    void Start() {
        _ai = transform.GetComponent<NpcAI>();
        _transform = transform;
        _initPos = _transform.position;
        SetState(AIState.XunLuo);
        _ai.headEnter += HeadEnter;
        _ai.headExit += HeadExit;
        _ai.atkRangeEnter += AtkRangeEnter;
        _ai.atkRangeExit += AtkRangeExit;
        _ai.hpEvent += HpChangeEvent;
        kaihuoY = new List<UnityEngine.Vector3>();
        // tempAngle starts at zero and each += adds to the running y, so the yaws are 0, 45, 135,
        // 270, 450, 675, 945 and 1260; modulo 360 they are 0, 45, 135, 270, 90, 315, 225 and 180,
        // one for each 45-degree step.
        kaihuoY.Add(new UnityEngine.Vector3(tempAngle.x, tempAngle.y, tempAngle.z));
        kaihuoY.Add(new UnityEngine.Vector3(tempAngle.x, tempAngle.y += 45f, tempAngle.z));
        kaihuoY.Add(new UnityEngine.Vector3(tempAngle.x, tempAngle.y += 90f, tempAngle.z));
        kaihuoY.Add(new UnityEngine.Vector3(tempAngle.x, tempAngle.y += 135f, tempAngle.z));
        kaihuoY.Add(new UnityEngine.Vector3(tempAngle.x, tempAngle.y += 180f, tempAngle.z));
        kaihuoY.Add(new UnityEngine.Vector3(tempAngle.x, tempAngle.y += 225f, tempAngle.z));
        kaihuoY.Add(new UnityEngine.Vector3(tempAngle.x, tempAngle.y += 270f, tempAngle.z));
        kaihuoY.Add(new UnityEngine.Vector3(tempAngle.x, tempAngle.y += 315f, tempAngle.z));
    }

    /// <summary>
    /// Central state switch: a Pause state is never left through here, followHome enemies ignore
    /// every request, and an active spin (skill) forces GongJi.
    /// </summary>
    private void SetState(AIState p_state) {
        if (_ai.curState == AIState.Pause)
            return;
        if (_aia == AIAKind.followHome) {
            p_state = AIState.XunLuo;
            return;
        }

        // Any current path is stopped so the new state starts from rest; only DiRenTaoTuo resumes
        // the agent.
        if (_ai.nma.hasPath)
            _ai.nma.Stop();
        if (skill) {
            _ai.curState = AIState.GongJi;
        }
        else {
            _ai.curState = p_state;
        }
        if (_ai.curState == AIState.DiRenTaoTuo)
            _ai.nma.Resume();
    }

    /// <summary>
    /// Raised by NpcAI's atkRangeEnter event.
    /// </summary>
    private void AtkRangeEnter(Collider p_other) {
        SetState(AIState.GongJi);
    }

    /// <summary>
    /// Raised by atkRangeExit; what follows depends on the aic kind handled in Update.
    /// </summary>
    private void AtkRangeExit(Collider p_other) {
        SetState(AIState.DiRenTaoTuo);
    }

    private void HeadEnter() {
    }

    private void HeadExit() {

    }

    /// <summary>
    /// Switches to QiTa when HP falls under 30 percent, e.g. 29 of 100, but only for enemies given
    /// an aid kind; it runs on every HP change, so the request repeats on each hit.
    /// </summary>
    private void HpChangeEvent() {

        if (_ai.Hp / _ai.maxHp < 0.3f && _aid != AIDKind.Null)
            SetState(AIState.QiTa);
    }
    /// <summary>
    /// Per-frame dispatch on NpcAI.curState; each branch switches on the kind set for that state.
    /// </summary>
    void Update() {
        // Nothing moves outside the Gameing state, while paused, or without a main hero, since
        // most branches read the hero's position.
        if (GameingDataSystem.Instance.mGameingState != GameingDataSystem.GameingState.Gameing)
            return;
        if (_ai.curState == AIState.Pause)
            return;
        if (HeroManager.Instance.mainHero == null)
            return;
        if (_ai.curState == AIState.XunLuo) {
            switch (_aia) {
                case AIAKind.aia002:
                    // aia002 first turns 10 percent of the way toward targetRotation each frame,
                    // walking only once fully aligned.
                    if (Quaternion.Angle(_transform.rotation, _ai.targetRotation) != 0f) {
                        _transform.rotation = Quaternion.Lerp(_transform.rotation, _ai.targetRotation, 0.1f);
                    }
                    else {
                        // Colliders near the enemy make NpcAI choose a new direction instead of
                        // walking on.
                        if (_ai.libOfCollider.Count > 0)
                            _ai.SetDirection();
                        else {
                            _transform.Translate(Vector3.forward * _ai.realTimeMoveSpeed * Time.deltaTime);
                            // Past xunLuoRange from _initPos it steps back 0.1 and turns by 60 to
                            // 299 degrees (integer Random.Range excludes 300), e.g. yaw 90 plus
                            // 180 becomes 270.
                            if (Vector3.Distance(_transform.position, _initPos) > _ai.xunLuoRange) {
                                _transform.Translate(Vector3.forward * -0.1f);
                                _ai.SetDirection((int)_transform.rotation.eulerAngles.y + UnityEngine.Random.Range(60, 300));
                            }
                        }
                    }

                    break;
                case AIAKind.aia003:
                    _ai.nma.SetDestination(_ai.HeroPos);
                    break;

                case AIAKind.followHome:
                    _fireTimer += Time.deltaTime;
                    // Within the guardRange sphere's radius of HomePos it stands, turns toward
                    // HomePos and fires on cooldown; outside it walks back.
                    if (Vector3.Distance(transform.position, _ai.HomePos) < _ai.guardRange.GetComponent<SphereCollider>().radius) {
                        _ai.nma.Stop();
                        
                        _transform.rotation = Quaternion.Lerp(_transform.rotation, Quaternion.LookRotation(_ai.HomePos - _transform.position), 0.1f);
                        OpenFireAI();
                    }
                    else {
                        _ai.nma.SetDestination(_ai.HomePos);
                    }
                    break;
            }
        }
        else if (_ai.curState == AIState.GongJi) {
            // Both clocks run only in GongJi, so boss timing pauses while the enemy is in any
            // other state.
            Ftimer += Time.deltaTime;
            _fireTimer += Time.deltaTime;
            // _curAib is read once here, so its side effects happen once per frame.
            switch (_curAib) {
                case AIBKind.aib001:
                    _transform.rotation = Quaternion.Lerp(_transform.rotation, Quaternion.LookRotation(_ai.HeroPos - _transform.position), 0.1f);
                    OpenFireAI();
                    break;

                case AIBKind.aib002:
                    // aib002, aib003, aib005 and aid001 pick a new corner around the hero when the
                    // agent has no path or its remaining distance did not change since last frame;
                    // aib002 visits corners in order, the others at random.
                    if (!_ai.nma.hasPath || _ai.nma.remainingDistance == _nmaDis) {
                        _ai.nma.SetDestination(IndexPos());
                    }
                    _nmaDis = _ai.nma.remainingDistance;
                    OpenFireAI_rota();
                    break;
                case AIBKind.aib003:
                    if (!_ai.nma.hasPath || _ai.nma.remainingDistance == _nmaDis) {
                        _ai.nma.SetDestination(RandomPos());
                    }
                    _nmaDis = _ai.nma.remainingDistance;
                    OpenFireAI_rota();
                    break;
                case AIBKind.aib004:
                    _ai.nma.SetDestination(_ai.HeroPos);
                    // Within 2.5 units aib004 pauses itself, which blocks further SetState calls
                    // and Update, and starts NpcAI.BOMB.
                    if (Vector3.Distance(_transform.position, _ai.HeroPos) <= 2.5f) {
                        SetState(AIState.Pause);
                        StartCoroutine(_ai.BOMB());
                    }
                    break;
                case AIBKind.aib005:
                    if (!_ai.nma.hasPath || _ai.nma.remainingDistance == _nmaDis) {
                        _ai.nma.SetDestination(RandomPos());
                    }
                    _nmaDis = _ai.nma.remainingDistance;
                    OpenFireAI_rota();
                    break;
                // aib006 only moves; it never fires.
                case AIBKind.aib006:
                    if (!_ai.nma.hasPath || _ai.nma.remainingDistance == _nmaDis) {
                        _ai.nma.SetDestination(RandomPos());
                    }
                    _nmaDis = _ai.nma.remainingDistance;
                    break;
                case AIBKind.aib007:
                    if (HeroManager.Instance.mainHero) {
                        _transform.rotation = Quaternion.Lerp(_transform.rotation, Quaternion.LookRotation(HeroManager.Instance.mainHero.transform.position - _transform.position), 0.1f);
                    }
                    timer += Time.deltaTime;
                    if (timer > _ai.fireCd) {
                        // Subtracting right * -0.5 adds half a unit to the right and the next line
                        // subtracts it, so the two bullets leave 1 unit apart along the current
                        // bulletPoint rotation.
                        _ai.bulletM.Launch(_ai.bulletPoint.position - _ai.bulletPoint.right * -0.5f, _ai.bulletPoint.rotation, _ai.bulletInfo);
                        _ai.bulletM.Launch(_ai.bulletPoint.position - _ai.bulletPoint.right * 0.5f, _ai.bulletPoint.rotation, _ai.bulletInfo);
                        timer = 0;

                    }
                    break;
                case AIBKind.aib008:
                    _transform.rotation = Quaternion.Lerp(_transform.rotation, Quaternion.LookRotation(HeroManager.Instance.mainHero.transform.position - _transform.position), 0.1f);
                    timer += Time.deltaTime;
                    if (timer > _ai.fireCd) {
                        // Each started coroutine fires a second later on its own, so a fireCd
                        // under 1 s lets volleys overlap.
                        StartCoroutine("AIOfFire");
                        timer = 0;

                    }
                    break;
                case AIBKind.aib009:
                    _transform.rotation = Quaternion.Lerp(_transform.rotation, Quaternion.LookRotation(HeroManager.Instance.mainHero.transform.position - _transform.position), 0.1f);
                    timer += Time.deltaTime;
                    if (timer > _ai.fireCd) {
                        StartCoroutine("AIOfFireY");
                        timer = 0;
                    }
                    break;
                case AIBKind.aib0010:
                    _transform.rotation = Quaternion.Lerp(_transform.rotation, Quaternion.LookRotation(HeroManager.Instance.mainHero.transform.position - _transform.position), 0.1f);
                    timer += Time.deltaTime;
                    if (timer > _ai.fireCd) {
                        StartCoroutine("AIOfFireS");
                        timer = 0;
                    }
                    break;
                case AIBKind.aib_boss001:
                    // Spin: yaw turns 5 degrees per frame and AIOfFireDa fires every 0.05 s; after
                    // Ftimer passes 3 s kai and skill are restored so _curAib returns to aib007.
                    skill = true;

                    timer += Time.deltaTime;
                    kai = false;
                    _transform.Rotate(this.transform.up * 5);
                    if (timer > 0.05f)
                    {
                        StartCoroutine("AIOfFireDa");
                        timer = 0;
                    }
                    if (Ftimer > 3.0f)
                    {
                        Ftimer = 0;
                        kai = true;
                        skill = false;
                    }
                    break;
                case AIBKind.aib_boss002:
                    // Only the original enemy splits, and only once, since first is shared with
                    // HpChange and cleared here.
                    if (!fenshen && first) {
                        Teshu();
                        first = false;
                    }
                   
                    break;
                case AIBKind.aib_boss003:


                    // Grows and may burst every frame this case runs, before firing the eight-way
                    // AIOfFireY volley on cooldown.
                    HpChange();
                   

                    if (HeroManager.Instance.mainHero)
                    {
                        _transform.rotation = Quaternion.Lerp(_transform.rotation, Quaternion.LookRotation(HeroManager.Instance.mainHero.transform.position - _transform.position), 0.1f);
                        timer += Time.deltaTime;
                        if (timer > _ai.fireCd) {
                            StartCoroutine("AIOfFireY");
                            timer = 0;
                        }
                    }
                    break;
                case AIBKind.aib_boss004:
                    timer += Time.deltaTime;
                    // suijishu alternates the boss004 phases: 1 runs a 3-second spin at 8 degrees
                    // per frame, then sets 2; the next time aib_boss004 is drawn, kai is true so
                    // aoe drops its shells, zeroes Ftimer and sets 1 again.
                    if (suijishu == 1)
                    {
                        kai = false;
                        skill = true;
                        key = false;
                        _transform.Rotate(this.transform.up * 8);
                        if (timer > 0.05f)
                        {
                            StartCoroutine("AIOfFireDa");
                            timer = 0;
                        }
                        if (Ftimer > 3.0f)
                        {
                            Ftimer = 0;
                            suijishu = 2;
                            kai = true;
                            skill = false;
                        }
                    }
                    else if (kai) {
                        aoe();
                        suijishu = 1;
                    }
                    break;
           }



           

        }
        else if (_ai.curState == AIState.DiRenTaoTuo) {
            // aic001 keeps chasing the hero; aic002 returns to XunLuo; any other kind leaves the
            // enemy idle in this state.
            switch (_aic) {
                case AICKind.aic001:
                    _ai.nma.SetDestination(_ai.HeroPos);
                    break;
                case AICKind.aic002:
                    SetState(AIState.XunLuo);
                    break;
            }
        }
        else if (_ai.curState == AIState.QiTa) {
            switch (_aid) {
                case AIDKind.aid001:
                    // aid001 circles the hero's corners in order, firing on cooldown.
                    if (!_ai.nma.hasPath || _ai.nma.remainingDistance == _nmaDis) {
                        _ai.nma.SetDestination(IndexPos());
                    }
                    _nmaDis = _ai.nma.remainingDistance;
                    OpenFireAI_rota();
                    break;
                default:
                    break;
            }
        }
        else {

        }
    }

    List<Vector3> heroRangePoints = new List<Vector3>();

    /// <summary>
    /// Rebuilt on every call from the current hero position: the four corners of a square of
    /// half-side aktRange at the enemy's own height, e.g. hero at (10, 0, 10) with aktRange 4 gives
    /// (14, y, 14), (14, y, 6), (6, y, 6), (6, y, 14).
    /// </summary>
    void GetHeroRangePoints() {
        heroRangePoints.Clear();
        heroRangePoints.Add(new Vector3(_ai.HeroPos.x + _ai.aktRange, _transform.position.y, _ai.HeroPos.z + _ai.aktRange));
        heroRangePoints.Add(new Vector3(_ai.HeroPos.x + _ai.aktRange, _transform.position.y, _ai.HeroPos.z - _ai.aktRange));
        heroRangePoints.Add(new Vector3(_ai.HeroPos.x - _ai.aktRange, _transform.position.y, _ai.HeroPos.z - _ai.aktRange));
        heroRangePoints.Add(new Vector3(_ai.HeroPos.x - _ai.aktRange, _transform.position.y, _ai.HeroPos.z + _ai.aktRange));
    }

    private Vector3 RandomPos() {
        GetHeroRangePoints();
        // The integer Range excludes its maximum, giving an index from 0 to 3.
        return heroRangePoints[UnityEngine.Random.Range(0, heroRangePoints.Count)];
    }

    /// <summary>
    /// Returns the corner at _RandomPosIndex, then advances it and wraps to 0 after the fourth.
    /// </summary>
    private Vector3 IndexPos() {
        GetHeroRangePoints();
        Vector3 index = heroRangePoints[_RandomPosIndex];
        _RandomPosIndex += 1;
        if (_RandomPosIndex >= heroRangePoints.Count)
            _RandomPosIndex = 0;
        return index;
    }

    /// <summary>
    /// Fires through NpcAI only when _fireTimer has reached fireCd, then restarts the cooldown;
    /// callers add the frame time themselves.
    /// </summary>
    private void OpenFireAI() {
        if (_fireTimer >= _ai.fireCd) {
            _fireTimer = 0;
            _ai.OpenFire();
        }
    }

    /// <summary>
    /// Snaps to face the hero only on frames when a shot is due, right before firing.
    /// </summary>
    private void OpenFireAI_rota() {
        if (_fireTimer >= _ai.fireCd) {
            _transform.LookAt(_ai.HeroPos);
            OpenFireAI();
        }
    }
    /// <summary>
    /// Drops eight zd05 prefabs at random points within 15 units horizontally and 5 above the
    /// enemy, each with a spawn effect 5 below the prefab, then zeroes Ftimer.
    /// </summary>
    void aoe() {
        for (int i = 0; i < 8; i++) {
            Vector2 i2 = Random.insideUnitCircle * 15;
            Vector3 v = new Vector3(i2.x, 5, i2.y);
            Instantiate(Resources.Load("_prfab/zd05"), v + transform.position, Quaternion.identity);
            Instantiate(Resources.Load("SkillEffect/effect_Enemyborn"), v + transform.position + new Vector3(0, -5, 0),
                                                        Quaternion.identity);
        }
        Ftimer = 0;
    }
    /// <summary>
    /// No yield, so its single shot goes out as soon as the method is invoked.
    /// </summary>
    private IEnumerator AIOfFireDa() {
        OpenFireOfPianYi();
        return null;
    }
    /// <summary>
    /// After a one-second delay fires four shots at +5, -5, +15 and -15 degrees of yaw from the
    /// enemy's facing.
    /// </summary>
    private IEnumerator AIOfFire() {
        yield return new WaitForSeconds(1f);
        OpenFireOfPianYi();
        OpenFireOfPianYi1();
        OpenFireOfPianYi2();
        OpenFireOfPianYi3();
    }
    /// <summary>
    /// Resetting localRotation first makes each offset relative to the enemy's facing, not to the
    /// previous shot; bulletPoint keeps the last offset until the next reset.
    /// </summary>
    void OpenFireOfPianYi() {
        _ai.bulletPoint.localRotation = UnityEngine.Quaternion.identity;
        UnityEngine.Vector3 tempAngle = _ai.bulletPoint.rotation.eulerAngles;
        _ai.bulletPoint.rotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(tempAngle.x, tempAngle.y += 5, tempAngle.z));
        _ai.OpenFire();
    }
    void OpenFireOfPianYi1() {
        _ai.bulletPoint.localRotation = UnityEngine.Quaternion.identity;
        UnityEngine.Vector3 tempAngle = _ai.bulletPoint.rotation.eulerAngles;
        _ai.bulletPoint.rotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(tempAngle.x, tempAngle.y += -5, tempAngle.z));
        _ai.OpenFire();
    }
    void OpenFireOfPianYi2() {
        _ai.bulletPoint.localRotation = UnityEngine.Quaternion.identity;
        UnityEngine.Vector3 tempAngle = _ai.bulletPoint.rotation.eulerAngles;
        _ai.bulletPoint.rotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(tempAngle.x, tempAngle.y += 15, tempAngle.z));
        _ai.OpenFire();
    }
    void OpenFireOfPianYi3() {
        _ai.bulletPoint.localRotation = UnityEngine.Quaternion.identity;
        UnityEngine.Vector3 tempAngle = _ai.bulletPoint.rotation.eulerAngles;
        _ai.bulletPoint.rotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(tempAngle.x, tempAngle.y += -15, tempAngle.z));
        _ai.OpenFire();
    }

    /// <summary>
    /// After one second fires one shot along each kaihuoY rotation; these are world yaws, so the
    /// ring does not turn with the enemy.
    /// </summary>
    IEnumerator AIOfFireY() {
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < 8; i++) {
            _ai.bulletPoint.localRotation = UnityEngine.Quaternion.identity;
            tempAngle = _ai.bulletPoint.rotation.eulerAngles;
            _ai.bulletPoint.rotation = UnityEngine.Quaternion.Euler(kaihuoY[i]);
            _ai.OpenFire();
        }
    }

    /// <summary>
    /// Burst after a one-second delay: +5 degrees, then 0.1 s later -5 and +15, then 0.1 s later
    /// all three again.
    /// </summary>
    private IEnumerator AIOfFireS() {
        yield return new WaitForSeconds(1f);
        OpenFireOfPianYiS();
        yield return new WaitForSeconds(0.1f);
        OpenFireOfPianYi1S();
        OpenFireOfPianYi2S();
        
        yield return new WaitForSeconds(0.1f);
        OpenFireOfPianYiS();
        OpenFireOfPianYi1S();
        OpenFireOfPianYi2S();
        
    }

    void OpenFireOfPianYiS() {
        _ai.bulletPoint.localRotation = UnityEngine.Quaternion.identity;
        UnityEngine.Vector3 tempAngle = _ai.bulletPoint.rotation.eulerAngles;
        _ai.bulletPoint.rotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(tempAngle.x, tempAngle.y += 5, tempAngle.z));
        _ai.OpenFire();
    }
    void OpenFireOfPianYi1S() {
        _ai.bulletPoint.localRotation = UnityEngine.Quaternion.identity;
        UnityEngine.Vector3 tempAngle = _ai.bulletPoint.rotation.eulerAngles;
        _ai.bulletPoint.rotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(tempAngle.x, tempAngle.y += -5, tempAngle.z));
        _ai.OpenFire();
    }
    void OpenFireOfPianYi2S() {
        _ai.bulletPoint.localRotation = UnityEngine.Quaternion.identity;
        UnityEngine.Vector3 tempAngle = _ai.bulletPoint.rotation.eulerAngles;
        _ai.bulletPoint.rotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(tempAngle.x, tempAngle.y += 15, tempAngle.z));
        _ai.OpenFire();
    }
    /// <summary>
    /// Each call grows the boss by 0.001 in every axis, e.g. 1.5 after 500 calls; the first time HP
    /// is under 20 percent it bursts into five self-destructing copies and sets its own HP to 0.
    /// </summary>
    void HpChange()
    {
            transform.localScale = new Vector3(1 + growCount * 0.001f, 1 + growCount * 0.001f, 1 + growCount * 0.001f);
            growCount++;
            if(_ai.Hp < _ai.maxHp * 0.2f && first)
            {
            Instantiate(Resources.Load("bombEffect/bztx013"), transform.position, Quaternion.identity);
            for (int i = 0; i < 5; i++)
            {

                // Copies sit 0 to 4 units along x from the boss, are reset to scale 1, and get the
                // boss's current HP and no gold.
                GameObject go = Instantiate(this.gameObject, transform.position + new Vector3(i, 0, 0), Quaternion.identity) as GameObject;
                go.transform.localScale = new Vector3(1, 1, 1);
                go.AddComponent<ZibaoAI>();
                go.GetComponent<NpcAI>().InitData(this._ai.kind, 1f, 1f, this._ai.aktRange);
                go.GetComponent<NpcAI>().Hp = this._ai.Hp;
                go.GetComponent<NpcAI>().hasGold = false;
                // With NormalAI removed, the copy is steered by the ZibaoAI added above alone.
                Destroy(go.GetComponent<NormalAI>());

            }
            _ai.Hp = 0;
            first = false;
        }
        return;

    }
    /// <summary>
    /// Splits into three half-scale copies 5 units to the right, left and back (z - 5), each with
    /// this enemy's HP, no gold and the same kinds, then sets its own HP to 0.
    /// </summary>
    void Teshu()
    {
        zhizhu1 = new Vector3(this.transform.position.x + 5, this.transform.position.y, this.transform.position.z);
        zhizhu2 = new Vector3(this.transform.position.x - 5, transform.position.y, transform.position.z);
        zhizhu3 = new Vector3(this.transform.position.x, transform.position.y, transform.position.z - 5);
        clone1 = Instantiate(this.gameObject, zhizhu1, Quaternion.identity) as GameObject;
        clone1.GetComponent<NpcAI>().InitData(_ai.kind, 1f, 1f, _ai.aktRange);
        clone1.GetComponent<NpcAI>().goldCount = 0;
        clone1.GetComponent<NpcAI>().hasGold = false;
        // Init on the copy sets the same kinds; fenshen below stops the copy from splitting again.
        clone1.GetComponent<NormalAI>().Init(_aia, _aib, _aib_boss, _aic, _aid);
        clone1.name = "zhizhu1";
        clone1.GetComponent<NormalAI>().fenshen = true;
        clone1.GetComponent<NpcAI>().Hp = this._ai.Hp;
        clone1.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
         clone2 = Instantiate(this.gameObject, zhizhu2, Quaternion.identity) as GameObject;
        clone2.GetComponent<NpcAI>().InitData(_ai.kind, 1f, 1f, _ai.aktRange);
        clone2.GetComponent<NpcAI>().goldCount = 0;
        clone2.GetComponent<NpcAI>().hasGold = false;
        clone2.GetComponent<NormalAI>().Init(_aia, _aib, _aib_boss, _aic, _aid);
        clone2.name = "zhizhu1";
        clone2.GetComponent<NormalAI>().fenshen = true;
        clone2.GetComponent<NpcAI>().Hp = this._ai.Hp;
        clone2.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

         clone3 = Instantiate(this.gameObject, zhizhu3, Quaternion.identity) as GameObject;
        clone3.GetComponent<NpcAI>().InitData(_ai.kind, 1f, 1f, _ai.aktRange);
        clone3.GetComponent<NpcAI>().goldCount = 0;
        clone3.GetComponent<NpcAI>().hasGold = false;
        clone3.GetComponent<NormalAI>().Init(_aia, _aib, _aib_boss, _aic, _aid);
        clone3.name = "zhizhu1";
        clone3.GetComponent<NormalAI>().fenshen = true;
        clone3.GetComponent<NpcAI>().Hp = this._ai.Hp;
        clone3.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        _ai.Hp = 0;

    }

    /// <summary>
    /// 1 means the next aib_boss004 phase is the spin, 2 the aoe drop.
    /// </summary>
    int suijishu = 1;
    /// <summary>
    /// Shared one-shot flag, cleared by the boss002 split and by the boss003 burst.
    /// </summary>
    bool first = true;
    int Jtimer = 3;

}
