/*
 * Shows a battle skill announcement panel: ShowPanel fills its name texts and icons, activates it
 * and plays a local-position tween, whose finish hides the panel and its parent again and then
 * runs the caller's callback. The constructor must run first, setting the tween's duration,
 * hooking its finish event and starting the panel hidden.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIBattleReportSkillPanel {

    private GameObject root;
    private GameObject rootParent;

    private uTweenLocalPosition tlp;

    private Action callback;

    public UIBattleReportSkillPanel(GameObject root, float time)
    {
        this.root = root;
        this.rootParent = root.transform.parent.gameObject;

        tlp = root.GetComponent<uTweenLocalPosition>();
        tlp.duration = time;
        tlp.ignoreTimeScale = false;

        // Assigning a new event drops any earlier finish listeners, so only Finish runs when the
        // tween ends.
        tlp.onFinished = new UnityEngine.Events.UnityEvent();
        tlp.onFinished.AddListener(Finish);

        root.SetActive(false);
    }

    public void ShowPanel(string name, string skillName, string armyName, string sprite, string skillsprite, Action callback = null)
    {
        this.callback = callback;

        rootParent.SetActive(true);

        root.SetActive(true);

        root.transform.Find("infoGroup/playerNameText").GetComponent<Text>().text = name;

        root.transform.Find("infoGroup/skillNameText").GetComponent<Text>().text = skillName;

        root.transform.Find("armyImg/armyNameText").GetComponent<Text>().text = armyName;

        GameObject skillIconObj = root.transform.Find("skillItemGroup/skillIconImg").gameObject;
        uGUI_LuaManager.GetInstance().SetSprite(skillIconObj, skillsprite);


        GameObject armyIconObj = root.transform.Find("armyImg").gameObject;
        uGUI_LuaManager.GetInstance().SetSprite(armyIconObj, sprite);


        tlp.PlayForward();
    }

    void Finish()
    {
        rootParent.SetActive(false);
        root.SetActive(false);
        // Rewinding the tween here lets the next ShowPanel play the slide from its start.
        tlp.ResetToBeginning();

        if (callback != null)
        {
            callback();
        }
    }

}
