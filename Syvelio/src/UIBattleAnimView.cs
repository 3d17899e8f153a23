/*
 * Plays one battle-report round as a UI animation of two plane groups, driven by Lua tables.
 * InitBattleView reads paths and counts from a Lua settings table and must run first.
 * InitSkillPanel must run before any skill round. StartUpOnes then takes one report table, places
 * the attacker and defender groups in their slots, sets sprites and starting plane states, and
 * starts the attack. The attack either flies the attacker group or launches missiles, and the
 * target reacts on arrival. OnEndAction then applies the defender's final states and hands the
 * report indices back to Lua through onEnd, while CloseView stops everything and ignores new
 * rounds until the next InitBattleView.
 */
using UnityEngine;
using System.Collections;
using System;
using LuaInterface;
using UnityEngine.UI;

//--
/***
**Battle UI
***/
//--

public class UIBattleAnimView : MonoBehaviour
{
    /// <summary>
    /// Lua settings hold paths, counts and format-keyed sprite names, and also provide the Lua
    /// functions GetAtkFunc and GetPosY reached through CallFunc.
    /// </summary>
    private LuaTable settings;
    /// <summary>
    /// Plane n inside a group is found by the name planePrefix + n with n starting at 1, which
    /// lines up with the 1-based Lua state arrays.
    /// </summary>
    private string planePrefix;
    /// <summary>
    /// A format string: with {0} as the army flag and {1} as the arm, it builds a settings key
    /// whose value is the sprite to show.
    /// </summary>
    private string spritePrefix;
    private string skillPlanePrefix;
    /// <summary>
    /// Number of parent slots per side; slot n is the child named parent prefix + n.
    /// </summary>
    private int planeClass;
    /// <summary>
    /// Count of plane children each group is expected to have, used when setting sprites and when
    /// clearing fire.
    /// </summary>
    private int maxPlaneCount;
    private string atkFx;
    private string hitFx;
    private string fireFx;
    private string missileFx;
    private string hudTex;
    private string deadFx;
    /// <summary>
    /// Each round one of these two groups acts as the attacker and the other as the defender.
    /// </summary>
    private GameObject SelfPlaneGroup;
    private GameObject OtherPlaneGroup;
    /// <summary>
    /// Element 0 holds slot 1; report army indices are 1-based, so army index k uses element k - 1.
    /// </summary>
    private GameObject[] SelfParents;
    private GameObject[] OtherParents;
    private UIBattleReportSkillPanel SelfSkillPanel;
    private UIBattleReportSkillPanel OtherSkillPanel;
    /// <summary>
    /// The round in progress, read again by the delayed steps up to OnEndAction; CloseView sets it
    /// to null.
    /// </summary>
    private LuaTable report;
    private LuaFunction onEnd;
    /// <summary>
    /// RtAtker and RtDefer each point at SelfPlaneGroup or OtherPlaneGroup for the current round.
    /// </summary>
    private GameObject RtAtker;
    private GameObject RtDefer;
    /// <summary>
    /// Set by CloseView and cleared by InitBattleView; while it is true, StartUpOnes and AtkCampAtk
    /// return at once.
    /// </summary>
    private bool IsCloseView = false;

    /// <summary>
    /// From the report's AttackerCamp: 1 means the player's side attacks, any other value puts the
    /// player on defence, and 2 also mirrors the hit text.
    /// </summary>
    private int playerIsAtker;
    /// <summary>
    /// 1 when the player attacks, else 2, and DefArmyFlag is always the other value, so flag 1
    /// always stands for the player's side when building sprite and skill keys.
    /// </summary>
    private int AtkArmyFlag;
    private int DefArmyFlag;

    public enum AtkMode
    {
        None = 0,
        MoveAtk = 1,
        OnlyAtk,
    }

    /// <summary>
    /// Values are read from the report's "AtkMode" field in StartUpOnes.
    /// </summary>
    public enum ActionType
    {
        Atk = 1,
        uAtk = 2,
        Skill = 3,
    }

    /// <summary>
    /// Must run before StartUpOnes; it resolves every group and slot under this object and reopens
    /// the view after CloseView.
    /// </summary>
    public void InitBattleView(LuaTable settings, LuaFunction onEnd)
    {
        this.settings = settings;
        this.onEnd = onEnd;
        // With {0} as the army flag and {1} as the arm this gives a settings key, e.g. flag 1 and
        // arm 3 give "UISkillPlane_1_3", whose value is passed to the skill panel.
        skillPlanePrefix = "UISkillPlane_{0}_{1}";
        planePrefix = settings["PlanePrefix"].ToString();
        spritePrefix = settings["SpritePrefix"].ToString();
        planeClass = Convert.ToInt32(settings["PlaneClassCount"]);
        maxPlaneCount = Convert.ToInt32(settings["PlaneMaxCount"]);
        atkFx = settings["AtkFxPath"].ToString();
        hitFx = settings["HitFxPath"].ToString();
        missileFx = settings["MissileFxPath"].ToString();
        hudTex = settings["HudTexPath"].ToString();
        deadFx = settings["DeadFxPath"].ToString();
        SelfPlaneGroup = uGUI_LuaManager.GetInstance().TransFindChildByPath(this.gameObject, settings["SelfPlanePath"].ToString());
        OtherPlaneGroup = uGUI_LuaManager.GetInstance().TransFindChildByPath(this.gameObject, settings["OtherPlanePath"].ToString());
        SelfParents = new GameObject[planeClass];
        OtherParents = new GameObject[planeClass];
        string uiSelfPrefix = settings["SelfPlaneParent"].ToString();
        string uiOtherPrefix = settings["OtherPlaneParent"].ToString();
        // Slot names are the prefix plus 1..planeClass; a prefix "P" with planeClass 3 gives P1,
        // P2 and P3.
        for (int i = 0; i < planeClass; i++)
        {
            SelfParents[i] = uGUI_LuaManager.GetInstance().TransFindChildByPath(this.gameObject, uiSelfPrefix + (i + 1));
            OtherParents[i] = uGUI_LuaManager.GetInstance().TransFindChildByPath(this.gameObject, uiOtherPrefix + (i + 1));
        }
        IsCloseView = false;
    }

    public void InitSkillPanel(GameObject skill1, GameObject skill2)
    {
        // Both panels use the same 1.0f argument; AtkCampAtk calls into them only for skill
        // rounds.
        this.SelfSkillPanel = new UIBattleReportSkillPanel(skill1, 1.0f);
        this.OtherSkillPanel = new UIBattleReportSkillPanel(skill2, 1.0f);
    }

    public void StartUpOnes(LuaTable t)
    {
        // Plays one report; each report is self-contained, so every call resets the roles,
        // parents, sprites and states before attacking.
        if (IsCloseView)
            return;
        this.report = t;
        playerIsAtker = Convert.ToInt32(t["AttackerCamp"]);
        // Example: AttackerCamp 2 gives AtkArmyFlag 2 and DefArmyFlag 1, and OtherPlaneGroup
        // becomes the attacker.
        AtkArmyFlag = playerIsAtker == 1 ? 1 : 2;          
        DefArmyFlag = AtkArmyFlag == 1 ? 2 : 1;
        RtAtker = playerIsAtker == 1 ? SelfPlaneGroup : OtherPlaneGroup;
        RtDefer = playerIsAtker == 1 ? OtherPlaneGroup : SelfPlaneGroup;
        
        // Fire from the previous round is cleared first, because BeforePlaneStates only ever
        // switches fire on.
        ResetPanelFire(RtAtker);
        ResetPanelFire(RtDefer);
        GameObject[] atkParent = playerIsAtker == 1 ? SelfParents : OtherParents;
        GameObject[] defParent = playerIsAtker == 1 ? OtherParents : SelfParents;
        int atkIndex = Convert.ToInt32(report["AtkArmyIndex"]);
        int defIndex = Convert.ToInt32(report["DefArmyIndex"]);
        // AtkArmyIndex 2 picks atkParent[1]; the local position is zeroed so FlyAtk's tween starts
        // from the slot's origin.
        RtAtker.transform.SetParent(atkParent[atkIndex - 1].transform);
        RtAtker.transform.localPosition = Vector3.zero;
        RtAtker.SetActive(true);
        RtDefer.transform.SetParent(defParent[defIndex - 1].transform);
        RtDefer.transform.localPosition = Vector3.zero;
        RtDefer.SetActive(true);
        bool isShowPlayerName = Convert.ToBoolean(t["IsShowName"]);
        // When IsShowName is false, the slot keeps whatever text it had until CloseView clears it.
        if (isShowPlayerName)
        {
            string atkerName = t["AtkerName"].ToString();
            string deferName = t["DeferName"].ToString();
            atkParent[atkIndex - 1].transform.FindChild("PlayerName").GetComponent<Text>().text = atkerName;
            defParent[defIndex - 1].transform.FindChild("PlayerName").GetComponent<Text>().text = deferName;
        }
        int atkArm = Convert.ToInt32(t["AtkArm"]);
        int defArm = Convert.ToInt32(t["DefArm"]);
        UpdateSprite(atkArm, defArm);
        // BeforePlaneStates takes the attacker's table first, so the player and other tables swap
        // places when the player defends.
        LuaTable playerStates = t["PlayerArmyStates1"] as LuaTable;
        LuaTable otherStates = t["OtherArmyStates1"] as LuaTable;
        if (playerIsAtker == 1)
        {
            BeforePlaneStates(playerStates, otherStates);
        }
        else
        {
            BeforePlaneStates(otherStates, playerStates);
        }
        ActionType actionType = (ActionType)Convert.ToInt32(t["AtkMode"]);
        AtkCampAtk(actionType, atkArm, AtkArmyFlag);
    }

    private void UpdateSprite(int atkArm, int defArm)
    {
        // Example: AtkArmyFlag 1 with atkArm 2 reads settings[string.Format(spritePrefix, 1, 2)]
        // as the attacker's sprite.
        string atkArmStr = settings[string.Format(spritePrefix, AtkArmyFlag, atkArm)].ToString();
        string defArmStr = settings[string.Format(spritePrefix, DefArmyFlag, defArm)].ToString();
        // Both groups must contain planes 1..maxPlaneCount, since a missing child makes
        // .gameObject fail.
        for (int i = 0; i < maxPlaneCount; i++)
        {
            GameObject atkPlane = RtAtker.transform.Find(planePrefix + (i + 1)).gameObject;
            uGUI_LuaManager.GetInstance().SetSprite(atkPlane, atkArmStr);
            GameObject defPlane = RtDefer.transform.Find(planePrefix + (i + 1)).gameObject;
            uGUI_LuaManager.GetInstance().SetSprite(defPlane, defArmStr);
        }
    }

    private void BeforePlaneStates(LuaTable atk, LuaTable def)
    {
        // Only codes -1, 0, 1 and 2 change a plane; any other value leaves it as it was. State i
        // drives the plane named prefix + i.
        for (int i = 1; i <= atk.Length; i++)
        {
            GameObject atkPlane = (RtAtker.transform.FindChild(planePrefix + i)).gameObject;
            int planeState = Convert.ToInt32(atk[i]);
            if (planeState == -1 || planeState == 2)
            {//没有部队或者部队注定要死亡
                atkPlane.SetActive(false);
            }
            else if (planeState == 0)
            {//存在部队,但没有开始战斗
                atkPlane.SetActive(true);
            }
            else if (planeState == 1)
            {//存在部队，已开始战斗，已经着火
                atkPlane.SetActive(true);
                PlaneFire(atkPlane);
            }
        }

        for (int i = 1; i <= def.Length; i++)
        {
            GameObject defPlane = (RtDefer.transform.FindChild(planePrefix + i)).gameObject;
            int planeState = Convert.ToInt32(def[i]);
            if (planeState == -1 || planeState == 2)
            {//没有部队或者部队注定要死亡
                defPlane.SetActive(false);
            }
            else if (planeState == 0)
            {//存在部队,但没有开始战斗
                defPlane.SetActive(true);
            }
            else if (planeState == 1)
            {//存在部队，已开始战斗，已经着火
                defPlane.SetActive(true);
                PlaneFire(defPlane);
            }
        }
    }

    private void AfterPlaneStates(LuaTable def)
    {
        // Applies only to the defender, after the hit; unlike the starting states, code 2 now
        // plays the death effect instead of hiding the plane outright.
        for (int i = 1; i <= def.Length; i++)
        {
            GameObject defPlane = (RtDefer.transform.FindChild(planePrefix + i)).gameObject;
            int planeState = Convert.ToInt32(def[i]);
            if (planeState == -1)
            {//没有部队
                defPlane.SetActive(false);
            }
            else if (planeState == 2)
            {//部队死亡
                PlaneDead(defPlane);
            }
            else if (planeState == 0)
            {//存活
                defPlane.SetActive(true);
            }
            else if (planeState == 1)
            {//存活，但着火
                defPlane.SetActive(true);
                PlaneFire(defPlane);
            }
        }
    }

    private void AtkCampAtk(ActionType atkMode, int arm, int atkflag)
    {
        if (IsCloseView)
            return;
        // In skill mode the attack is started from the panel's callback, so the panel finishes
        // before the planes move; the player's panel is used when the player attacks.
        if (atkMode == ActionType.Skill)
        {
            string name = string.Empty;
            string skillName = report["SkillName"].ToString();
            string skillArmName = report["SkillArmyName"].ToString();
            int showIndex = Convert.ToInt32(report["AtkArm"]);
            string postfix = settings[string.Format(skillPlanePrefix, atkflag, showIndex)].ToString();
            string skillIconPath = report["SkillIcon"].ToString();
            if (playerIsAtker == 1)
            {
                name = report["AtkerName"].ToString();
                SelfSkillPanel.ShowPanel(name, skillName, skillArmName, postfix, skillIconPath, () =>
                {
                    // GetAtkFunc maps the arm to an attack style: 1 flies the group at the target,
                    // 2 fires missiles.
                    int atkFunc = Convert.ToInt32(settings.CallFunc("GetAtkFunc", arm));
                    if (atkFunc == 1)
                    {
                        FlyAtk(RtAtker, RtDefer);
                    }
                    else if (atkFunc == 2)
                    {
                        OnlyAtk(RtAtker, RtDefer);
                    }
                });
            }
            else
            {
                name = report["AtkerName"].ToString();
                OtherSkillPanel.ShowPanel(name, skillName, skillArmName, postfix, skillIconPath, () =>
                {
                    int atkFunc = Convert.ToInt32(settings.CallFunc("GetAtkFunc", arm));
                    if (atkFunc == 1)
                    {
                        FlyAtk(RtAtker, RtDefer);
                    }
                    else if (atkFunc == 2)
                    {
                        OnlyAtk(RtAtker, RtDefer);
                    }
                });
            }
        }
        else if (atkMode == ActionType.Atk)
        {
            // A plain attack skips the panel and starts immediately.
            int atkFunc = Convert.ToInt32(settings.CallFunc("GetAtkFunc", arm));
            if (atkFunc == 1)
            {
                FlyAtk(RtAtker, RtDefer);
            }
            else if (atkFunc == 2)
            {
                OnlyAtk(RtAtker, RtDefer);
            }
        }
    }

    /// <summary>
    /// 被攻击者的燃烧状态
    /// </summary>
    /// <param name="go"></param>
    private void PlaneFire(GameObject go)
    {
        go.transform.FindChild("fire").gameObject.SetActive(true);
    }


    /// <summary>
    /// 被攻击者的死亡状态
    /// </summary>
    /// <param name="go"></param>
    private void PlaneDead(GameObject go)
    {
        // Fire is switched off so only the death effect shows; the plane is hidden at 0.2s, just
        // after the 0.18s effect lifetime.
        go.transform.FindChild("fire").gameObject.SetActive(false);
        GameObject dead = InstanceGo(deadFx, go, 0.18f);
        dead.transform.localScale = Vector3.one * 2f;
        StartCoroutine(DelayPlay(0.2f, () =>
        {
            go.SetActive(false);
        }));
    }

    /// <summary>
    /// 飞机受击动作
    /// </summary>
    /// <param name="go"></param>
    private void PlaneHit(GameObject go)
    {
        // The whole target group shakes, but hit effects appear only on its active planes 1 to 3.
        iTween.ShakePosition(go, Vector3.one, 0.15f);
        for (int i = 1; i <= 3; i++)
        {
            GameObject plane = (go.transform.FindChild(planePrefix + i)).gameObject;
            if (plane.activeSelf)
            {
                GameObject hit = InstanceGo(hitFx, plane, 0.3f);
                hit.transform.localScale = Vector3.one * 2f;
            }
        }
        string text = report["HudText"].ToString();
        GameObject hudTexGo = InstanceGo(hudTex, go, 0.7f);
        hudTexGo.GetComponent<Text>().text = text;
        // When the player defends, the x of the new hud text's tween is negated so it moves toward
        // the mirrored side.
        if (playerIsAtker == 2)
        {
            //镜像攻击
            uTweenLocalPosition tween = hudTexGo.GetComponent<uTweenLocalPosition>();
            Vector3 from = tween.from;
            Vector3 to = tween.to;
            tween.from = new Vector3(-from.x, from.y, from.z);
            tween.to = new Vector3(-to.x, to.y, to.z);
        }

    }

    /// <summary>
    /// 飞机攻击，游动
    /// </summary>
    /// <param name="go"></param>
    /// <param name="target"></param>
    private void FlyAtk(GameObject go, GameObject target)
    {
        int atkCamp = Convert.ToInt32(report["AtkCamp"]);
        int atkIndex = Convert.ToInt32(report["AtkArmyIndex"]);
        int defIndex = Convert.ToInt32(report["DefArmyIndex"]);
        // The flight distance comes from Lua GetPosY for this pair of slots and is parsed from its
        // string form.
        float moveY = float.Parse(settings.CallFunc("GetPosY", atkCamp, atkIndex, defIndex).ToString());
        // Moves the group from its slot origin (zeroed in StartUpOnes) to moveY over 1s, following
        // Time.timeScale.
        uTweenLocalPosition tween = uTweenLocalPosition.Begin(go, Vector3.zero, new Vector3(0f, moveY, 0f), 1f, 0f);
        tween.ignoreTimeScale = false;
        // A fresh event drops any listeners left from an earlier tween; on arrival the target
        // reacts and the tween component is then removed.
        tween.onFinished = new UnityEngine.Events.UnityEvent();
        tween.onFinished.AddListener(() =>
        {
            PlaneHit(target);
        });
        tween.onFinished.AddListener(() =>
        {
            UnityEngine.GameObject.Destroy(tween);
        });
        // OnEndAction waits 1.5s, past the 1s flight, then hides the attacker group.
        StartCoroutine(OnEndAction(go));
    }

    /// <summary>
    /// 飞机攻击，发射导弹
    /// </summary>
    /// <param name="go"></param>
    /// <param name="target"></param>
    private void OnlyAtk(GameObject go, GameObject target)
    {
        int atkCamp = Convert.ToInt32(report["AtkCamp"]);
        int atkIndex = Convert.ToInt32(report["AtkArmyIndex"]);
        int defIndex = Convert.ToInt32(report["DefArmyIndex"]);
        float moveY = float.Parse(settings.CallFunc("GetPosY", atkCamp, atkIndex, defIndex).ToString());
        uTweenLocalPosition hitTween = null;
        // Each active plane launches its own missile; inactive planes are skipped.
        for (int i = 3; i > 0; i--)
        {
            GameObject plane = (go.transform.FindChild(planePrefix + i)).gameObject;
            if (!plane.activeSelf)
            {
                continue;
            }
            GameObject missile = InstanceGo(missileFx, plane, 1.06f);
            if (playerIsAtker == 1)
            {
                // Missiles are flipped on y when the player attacks.
                missile.transform.localScale = new Vector3(1f, -1f, 1f);
            }
            uTweenLocalPosition tween = uTweenLocalPosition.Begin(missile, new Vector3(0f, 0f, 0f), new Vector3(0f, moveY, 0f), 1f, 0f);
            // The tween lasts 0.9s while the missile lives 1.06s, so the missile stays visible
            // until the tween ends.
            tween.duration = 0.9f;
            tween.ignoreTimeScale = false;
            tween.method = EaseType.easeInCubic;
            tween.PlayForward();
            // The hit is tied to the lowest active plane's missile alone, so the target reacts once.
            hitTween = tween;
        }
        if (hitTween != null)
        {
            hitTween.onFinished = new UnityEngine.Events.UnityEvent();
            hitTween.onFinished.AddListener(() =>
            {
                PlaneHit(target);
            });
        }
        // Passing null leaves the attacker group visible after the missiles.
        StartCoroutine(OnEndAction(null));
    }

    /// <summary>
    /// 延时播放
    /// </summary>
    /// <param name="time"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    private IEnumerator DelayPlay(float time, Action callback)
    {
        // Counts down scaled Time.deltaTime, so the delay follows Time.timeScale; 0.2s at 60 fps
        // is about 12 frames. A time of 0 or less runs the callback without waiting a frame.
        while (time > 0f)
        {
            time -= Time.deltaTime;
            yield return null;
        }
        if (callback != null) callback();
    }

    /// <summary>
    /// 播放结束
    /// </summary>
    /// <returns></returns>
    private IEnumerator OnEndAction(GameObject go)
    {
        // WaitForSeconds uses scaled time, so SetTimeFact also stretches or shortens this wait.
        yield return new WaitForSeconds(1.5f);
        if (go != null)
        {
            go.SetActive(false);
        }
        yield return null;
        string key = string.Empty;
        // The final states belong to the defender: when the player attacks, the defender is the
        // other side.
        if (playerIsAtker == 1)
        {
            key = "OtherArmyStates2";
        }
        else
        {
            key = "PlayerArmyStates2";
        }
        LuaTable defStates = report[key] as LuaTable;
        AfterPlaneStates(defStates);
        yield return null;
        object reportIndex = report["ReportIndex"];
        object returnIndex = report["ReturnIndex"];
        object playerIndex = report["PlayerArmIndex"];
        object otherIndex = report["OtherArmIndex"];
        // Hands the round's indices back to Lua so it can continue; this is not reached if
        // CloseView stopped the coroutine first.
        onEnd.Call(reportIndex, returnIndex, playerIndex, otherIndex);
    }

    /// <summary>
    /// 设置播放速度
    /// </summary>
    /// <param name="fact"></param>
    public void SetTimeFact(float fact)
    {
        // Changes the global time scale, so everything scaled in the game speeds up or slows down;
        // CloseView resets it to 1.
        Time.timeScale = fact;
    }

    /// <summary>
    /// 重置飞机燃烧状态
    /// </summary>
    /// <param name="group"></param>
    public void ResetPanelFire(GameObject group)
    {
        for (int i = 1; i <= maxPlaneCount; i++)
        {
            // Missing plane children are skipped, but each plane that exists must have a "fire"
            // child.
            Transform planeTrans = group.transform.FindChild(planePrefix + i);
            if (!planeTrans)
            {
                continue;
            }
            GameObject plane = planeTrans.gameObject;
            plane.transform.FindChild("fire").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 拷贝实例化GameObject
    /// </summary>
    /// <param name="path"></param>
    /// <param name="parent"></param>
    /// <returns></returns>
    public GameObject InstanceGo(string path, GameObject parent, float dur = 0f)
    {
        // The loaded object is reparented and its local transform reset, so effects sit at the
        // parent's origin; a positive dur attaches an AutoDestroy configured with that duration.
        GameObject ins = ResourceManager.Instance.loadGameObject(path);
        ins.transform.SetParent(parent.transform);
        ins.transform.localPosition = Vector3.zero;
        ins.transform.localEulerAngles = Vector3.zero;
        ins.transform.localScale = Vector3.one;
        if (dur > 0f)
        {
            AutoDestroy auto = ins.AddComponent<AutoDestroy>();
            auto.Set(dur, 1f);
            return ins;
        }
        return ins;
    }

    public void CloseView()
    {
        // Blocks new rounds until InitBattleView runs again.
        IsCloseView = true;
        // Cancels pending OnEndAction and DelayPlay runs, so onEnd is not called for an
        // interrupted round.
        StopAllCoroutines();
        ResetPanelFire(SelfPlaneGroup);
        ResetPanelFire(OtherPlaneGroup);
        // Both groups go back to their first slot, hidden, ready to be placed again.
        SelfPlaneGroup.transform.parent = SelfParents[0].transform;
        SelfPlaneGroup.transform.localPosition = Vector3.zero;
        SelfPlaneGroup.SetActive(false);
        OtherPlaneGroup.transform.parent = OtherParents[0].transform;
        OtherPlaneGroup.transform.localPosition = Vector3.zero;
        OtherPlaneGroup.SetActive(false);
        // Removes tweens left on the groups, such as FlyAtk's; each is disabled first because
        // Destroy only takes effect at the end of the frame.
        uTweener[] selfTweens = SelfPlaneGroup.GetComponents<uTweener>();
        for (int i = 0; i < selfTweens.Length; i++)
        {
            selfTweens[i].enabled = false;
            GameObject.Destroy(selfTweens[i]);
        }
        uTweener[] otherTweens = OtherPlaneGroup.GetComponents<uTweener>();
        for (int i = 0; i < otherTweens.Length; i++)
        {
            otherTweens[i].enabled = false;
            GameObject.Destroy(otherTweens[i]);
        }
        // Clears every slot's name, including slots a round never wrote to.
        for (int i = 0; i < SelfParents.Length; i++)
        {
            SelfParents[i].transform.FindChild("PlayerName").GetComponent<Text>().text = string.Empty;
        }
        for (int i = 0; i < OtherParents.Length; i++)
        {
            OtherParents[i].transform.FindChild("PlayerName").GetComponent<Text>().text = string.Empty;
        }
        // Restores normal speed so the slowed or sped-up time does not outlive the view.
        SetTimeFact(1f);
        report = null;
    }
}
