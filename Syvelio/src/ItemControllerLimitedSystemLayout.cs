/*
 * Setup component that forwards slot updates to a Lua function and sets its own height to cover
 * all slots.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

[RequireComponent(typeof(InfiniteScrollSystemLayout))]
public class ItemControllerLimitedSystemLayout : MonoBehaviour, IInfiniteScrollSetup
{
    public LuaFunction _itemUpdateLf;
	/// <summary>
	/// Clears earlier listeners so repeated Init calls don't stack OnUpdateItem.
	/// </summary>
	public void OnInit(LuaFunction lf)
	{
        _itemUpdateLf = lf;
        InfiniteScrollSystemLayout iSystem = GetComponent<InfiniteScrollSystemLayout>();
        iSystem.onUpdateItem.RemoveAllListeners();
    }

	public void OnPostSetupItems()
	{
        InfiniteScrollSystemLayout iSystem = GetComponent<InfiniteScrollSystemLayout>();
        iSystem.onUpdateItem.AddListener(OnUpdateItem);
        
        RectTransform _rectTransform = GetComponent<RectTransform>();
        Vector2 _size = _rectTransform.sizeDelta;
        // Height = item length × slots, e.g. 100 × 20 = 2000, without spacing.
        _size.y = iSystem.ItemScale * GetComponent<InfiniteScrollSystemLayout>().m_scrollEmptyItemNum;
        _rectTransform.sizeDelta = _size;
    }

	public void OnUpdateItem(int itemCount, GameObject obj)
	{
        // Indices outside the slot range are ignored.
        if(itemCount < 0 || itemCount >= GetComponent<InfiniteScrollSystemLayout>().m_scrollEmptyItemNum){
            return;
        }

        if(_itemUpdateLf != null) {
            _itemUpdateLf.Call(itemCount, obj);
		}

	}
}
