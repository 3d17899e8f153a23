/*
 * Animates a 12-slot turntable by lighting one slot's selectImg at a time, in three phases with
 * fixed step intervals. It calls a callback when the spin stops on the requested slot.
 * StartCoroutineExcuteTurntable stops any running spin and clears the lit slot before starting the
 * coroutine.
 */
using UnityEngine;
using System.Collections;
using System;
using LuaInterface;

public class UITurntable : MonoBehaviour
{
    [NoToLua]
    private int selectTurnIndex;

    [NoToLua]
    private int lastIndex;

    [NoToLua]
    private GameObject[] selectImgList = new GameObject[12];

    [NoToLua]
    private void Awake()
    {
        // Expects children itemTemplate1 to itemTemplate12, each with a selectImg child.
        for (int i = 0; i < 12; i++)
        {
            GameObject mItemTemplate = transform.FindChild("itemTemplate" + (i + 1)).gameObject;
            selectImgList[i] = mItemTemplate.transform.FindChild("selectImg").gameObject;
        }
    }

    private void excuteFunc(int countSelectIndex)
    {
        if (countSelectIndex > 0)
        {
            // Maps the step count to slot 1..12 and turns off the slot before it. Step 13 lights
            // slot 1 and clears slot 12, and step 12 lights slot 12 and clears slot 11.
            selectTurnIndex = countSelectIndex % 12;
            selectTurnIndex = selectTurnIndex == 0 ? 12 : selectTurnIndex;

            lastIndex = selectTurnIndex - 1;
            lastIndex = lastIndex == 0 ? 12 : lastIndex;

            selectImgList[selectTurnIndex - 1].SetActive(true);
            selectImgList[lastIndex - 1].SetActive(false);
        }
    }

    // 停止协程
    public void StopCoroutines()
    {
        if (selectTurnIndex > 0)
        {
            selectImgList[selectTurnIndex - 1].SetActive(false);
            selectTurnIndex = 0;
        }
        StopAllCoroutines();
    }

    // 开始要进行的方法，协程
    public void StartCoroutineExcuteTurntable(Action endFunc, int selectIndex)
    {
        StopCoroutines();
        StartCoroutine(SetCurSlotSelect(endFunc,selectIndex));
    }

    // 协程 先加速 再均速 再减速
    [NoToLua]
    public IEnumerator SetCurSlotSelect(Action endFunc, int selectIndex)
    {
        int status = 0;
        int countSelectIndex = 0;

        int speedUpPoint = 7; //加速结束点
        // Three full laps of 36 steps plus selectIndex, so the last lit slot is selectIndex modulo
        // 12, with 0 landing on slot 12; selectIndex 5 ends on slot 5.
        int targetPoint = 36 + selectIndex; //目标落点
        int slowDownPoint = targetPoint - 7; // 减速点
        float mDotSwitchRate = 0.1f;  // 加速时的间隔
        float mDotSlowRate = 0.2f;   // 减速时的间隔
        float mDotUniformRate = 0.02f;  // 匀速时的间隔
        // 循环
        while (true)
        {
            countSelectIndex++;
            // Once status is 3 the extra step lights nothing, so the target slot is still lit when
            // endFunc runs.
            if (status != 3)
            {
                excuteFunc(countSelectIndex);
            }
            switch (status)
            {
                case 0:
                    if (countSelectIndex == speedUpPoint)
                    {
                        // The phase switches before the wait, so the step that hits a boundary
                        // still waits the old interval.
                        status = 1;
                    }
                    yield return new WaitForSeconds(mDotSwitchRate);
                    break;
                case 1:
                    if (countSelectIndex == slowDownPoint)
                    {
                        status = 2;
                    }
                    yield return new WaitForSeconds(mDotUniformRate);
                    break;
                case 2:
                    if (countSelectIndex == targetPoint)
                    {
                        status = 3;
                    }
                    yield return new WaitForSeconds(mDotSlowRate);
                    break;
                case 3:
                    endFunc();
                    yield break;
            }
        }

    }
}
