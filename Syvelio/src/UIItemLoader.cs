/*
 * Spawns copies of a hidden template under the template's parent, spreading the work across
 * frames. Load or Reset set a target count, and Update creates or reuses items until currentCount
 * reaches totalCount. The optional callback from Init receives each new item with a 1-based index.
 * Unload and Reset return items to a pool of deactivated objects, which Update dequeues before it
 * instantiates anything new.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LuaInterface;

public class UIItemLoader : MonoBehaviour
{
    public GameObject itemTemplate;
    public int totalCount;
    
    /// <summary>
    /// 逐帧加载数量
    /// </summary>
    public int frameLoadMaxCount = 4;

    public int currentCount;

    private Action<int, GameObject> completeAction;

    private Queue<GameObject> itemPool =new Queue<GameObject>();

    private List<GameObject> items=new List<GameObject>();

    private int frameLoadCount;

    void Awake()
    {
        items.Clear();
        itemPool.Clear();
        totalCount = 0;
        currentCount = 0;
        // The template stays inactive as the source for clones; each clone is activated in Update.
        itemTemplate.SetActive(false);
    }

    void Update()
    {
        if (currentCount >= totalCount)
            return;
        frameLoadCount = 0;
        // At most frameLoadMaxCount items are added per frame; e.g. with 4 and Load(10, false),
        // successive frames add 4, 4, then 2. The limit is checked after each item, so a value of
        // 0 or less still yields one item per frame.
        while (currentCount<totalCount)   
        {
            GameObject item=null;
            if (itemPool.Count>0)
            {
                item = itemPool.Dequeue();
            }
            else
            {
                item = GameObject.Instantiate(itemTemplate);
                item.transform.SetParent(itemTemplate.transform.parent,false);
                item.transform.localScale=Vector3.one;
            }
            item.SetActive(true);
            item.transform.SetAsLastSibling();
            items.Add(item);
            if (completeAction!=null)
            {
                // currentCount+1 makes the callback index 1-based, which is the form Unload
                // expects.
                completeAction(currentCount+1,item);
            }
            currentCount++;
            frameLoadCount++;
            if (frameLoadCount>=frameLoadMaxCount)
            {
                break;
            }
        }
    }

    public void Init(LuaFunction completeCallBack)
    {
        if (completeCallBack!=null)
        {
            completeAction = ((index, go) =>
            { 
                completeCallBack.Call(index, go);
            });
        }
    }

    public void Load(int count, bool additive)
    {
        if (additive)
        {
            totalCount += count;
        }
        else
        {
            Reset(count);
        }
    }

    public void Unload(int index)
    {
        // Converts the 1-based index. Removing an item shifts later items down by one, so indexes
        // handed out earlier move too.
        index--;
        if (index < 0 || index >= items.Count)
        {
            return;
        }
        GameObject go = items[index];
        items.RemoveAt(index);
        go.SetActive(false);
        itemPool.Enqueue(go);
        currentCount--;
        totalCount--;
    }

    public void Reset(int newCount)
    {
        for (int i=0;i< items.Count;i++)
        {
            items[i].SetActive(false);
            itemPool.Enqueue(items[i]);
        }
        items.Clear();
        totalCount = newCount;
        currentCount = 0;
    }
}
