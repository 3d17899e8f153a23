/// <summary>
/// Exposes a TextPic component to Lua scripts. Its five methods, five fields or properties, and the
/// equality and string metamethods are each bound to a static callback. Register must run first: it
/// opens a class entry for TextPic with UnityEngine.UI.Text as base, attaches each callback by its
/// Lua name, and closes the entry. When Lua makes a call, the callback reads its arguments from the
/// Lua stack, with the TextPic at index 1. It forwards them to the component, pushes any result,
/// and returns how many values it left for Lua. Each callback catches exceptions and passes them to
/// toluaL_exception instead of letting them escape into Lua.
/// </summary>
public class TextPicWrap
{
	/// <summary>
	/// Every RegFunction and RegVar call sits between BeginClass and EndClass so that it is
	/// recorded under the TextPic entry.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Names UnityEngine.UI.Text as the base type of the Lua class. The third argument is left
		// null.
		L.BeginClass(typeof(TextPic), typeof(UnityEngine.UI.Text), null);
		L.RegFunction("SetVerticesDirty", SetVerticesDirty);
		L.RegFunction("OnPointerClick", OnPointerClick);
		L.RegFunction("OnPointerEnter", OnPointerEnter);
		L.RegFunction("OnPointerExit", OnPointerExit);
		L.RegFunction("OnSelect", OnSelect);
		// Binding "__eq" makes Lua's == operator on these values run op_Equality instead of the
		// default comparison.
		L.RegFunction("__eq", op_Equality);
		// String conversion uses the shared ToLua.op_ToString rather than a TextPic-specific
		// callback.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Each RegVar pairs a Lua field name with a getter and a setter. A read such as
		// t.hyperlinkColor goes to a get_ callback, and an assignment such as t.hyperlinkColor = s
		// goes to a set_ callback.
		L.RegVar("inspectorIconList", get_inspectorIconList, set_inspectorIconList);
		L.RegVar("ImageScalingFactor", get_ImageScalingFactor, set_ImageScalingFactor);
		L.RegVar("hyperlinkColor", get_hyperlinkColor, set_hyperlinkColor);
		L.RegVar("imageOffset", get_imageOffset, set_imageOffset);
		L.RegVar("onHrefClick", get_onHrefClick, set_onHrefClick);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as a native callback with the LuaCSFunction delegate shape,
	/// so it can be handed to the Lua runtime as a C function.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetVerticesDirty(System.IntPtr L)
	{
		try
		{
			// Only the TextPic itself is expected, which Lua's colon syntax t:SetVerticesDirty()
			// supplies. A different count is rejected before anything runs.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			TextPic textPic = (TextPic)LuaInterface.ToLua.CheckObject(L, 1, typeof(TextPic));
			textPic.SetVerticesDirty();
			// Returning 0 tells Lua the call produced no values.
			return 0;
		}
		catch (System.Exception e)
		{
			// Any managed exception, including a failed argument check, goes to toluaL_exception
			// with no custom message. Its return value is given back to Lua in place of a result
			// count.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnPointerClick(System.IntPtr L)
	{
		try
		{
			// Two arguments are expected: the TextPic at index 1 and the PointerEventData at index
			// 2. CheckObject checks each one against its type before the cast.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			TextPic textPic = (TextPic)LuaInterface.ToLua.CheckObject(L, 1, typeof(TextPic));
			UnityEngine.EventSystems.PointerEventData pointerEventData = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
			textPic.OnPointerClick(pointerEventData);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnPointerEnter(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			TextPic textPic = (TextPic)LuaInterface.ToLua.CheckObject(L, 1, typeof(TextPic));
			UnityEngine.EventSystems.PointerEventData pointerEventData = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
			textPic.OnPointerEnter(pointerEventData);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnPointerExit(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			TextPic textPic = (TextPic)LuaInterface.ToLua.CheckObject(L, 1, typeof(TextPic));
			UnityEngine.EventSystems.PointerEventData pointerEventData = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
			textPic.OnPointerExit(pointerEventData);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnSelect(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			TextPic textPic = (TextPic)LuaInterface.ToLua.CheckObject(L, 1, typeof(TextPic));
			// OnSelect checks for the broader BaseEventData, so any BaseEventData or subclass
			// passes.
			UnityEngine.EventSystems.BaseEventData eventData = (UnityEngine.EventSystems.BaseEventData)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.BaseEventData));
			textPic.OnSelect(eventData);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so a value that is not a UnityEngine.Object makes this
			// cast throw, and the catch turns that into a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// This is UnityEngine.Object's overloaded ==, so a destroyed component compares equal
			// to nil.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			// One boolean is left on the stack, so one result is reported.
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_inspectorIconList(System.IntPtr L)
	{
		// obj is declared outside the try so the catch can tell a nil receiver apart from other
		// failures.
		object obj = null;
		try
		{
			// Getters fetch the receiver with ToObject and a plain cast. A nil receiver becomes
			// null and the member access throws, while a receiver of the wrong type throws at the
			// cast.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			TextPic textPic = (TextPic)obj;
			TextPic.IconName[] o = textPic.inspectorIconList;
			// The upcast to System.Array decides which ToLua.Push overload receives the IconName
			// array.
			LuaInterface.ToLua.Push(L, (System.Array)o);
			return 1;
		}
		catch (System.Exception e)
		{
			// For a nil receiver the error reads "attempt to index inspectorIconList on a nil
			// value". Otherwise the exception's own message is kept, for example the cast failure
			// when the receiver has some other type.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index inspectorIconList on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ImageScalingFactor(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			TextPic textPic = (TextPic)obj;
			float n = textPic.ImageScalingFactor;
			LuaInterface.LuaDLL.lua_pushnumber(L, n);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index ImageScalingFactor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_hyperlinkColor(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			TextPic textPic = (TextPic)obj;
			string s = textPic.hyperlinkColor;
			LuaInterface.LuaDLL.lua_pushstring(L, s);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index hyperlinkColor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_imageOffset(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			TextPic textPic = (TextPic)obj;
			// Vector2 is a struct, so Lua receives a copy of it. Changing that copy in Lua does
			// not affect the component until it is written back through set_imageOffset.
			UnityEngine.Vector2 imageOffset = textPic.imageOffset;
			LuaInterface.ToLua.Push(L, imageOffset);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index imageOffset on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_onHrefClick(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			TextPic textPic = (TextPic)obj;
			TextPic.HrefClickEvent onHrefClick = textPic.onHrefClick;
			LuaInterface.ToLua.PushObject(L, onHrefClick);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index onHrefClick on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_inspectorIconList(System.IntPtr L)
	{
		object obj = null;
		try
		{
			// Setters take the receiver at index 1 and the new value at index 2, and the same
			// nil-receiver message logic applies.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			TextPic textPic = (TextPic)obj;
			// CheckObjectArray reads index 2 as an IconName array, and the assignment replaces the
			// whole field rather than editing entries in place.
			TextPic.IconName[] value = LuaInterface.ToLua.CheckObjectArray<TextPic.IconName>(L, 2);
			textPic.inspectorIconList = value;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index inspectorIconList on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_ImageScalingFactor(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			TextPic textPic = (TextPic)obj;
			// luaL_checknumber rejects a non-number and returns a double, which is narrowed to
			// float. For example, 0.1 from Lua is stored as the nearest float, about 0.100000001.
			float imageScalingFactor = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			textPic.ImageScalingFactor = imageScalingFactor;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index ImageScalingFactor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_hyperlinkColor(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			TextPic textPic = (TextPic)obj;
			// The string is stored exactly as given; nothing here parses or checks it as a colour.
			string hyperlinkColor = LuaInterface.ToLua.CheckString(L, 2);
			textPic.hyperlinkColor = hyperlinkColor;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index hyperlinkColor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_imageOffset(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			TextPic textPic = (TextPic)obj;
			// ToVector2 reads index 2 as a Vector2, and the assignment stores that struct value in
			// the component.
			UnityEngine.Vector2 imageOffset = LuaInterface.ToLua.ToVector2(L, 2);
			textPic.imageOffset = imageOffset;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index imageOffset on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_onHrefClick(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			TextPic textPic = (TextPic)obj;
			// CheckObject checks that index 2 is a HrefClickEvent. The assignment then replaces
			// the whole event object, so onHrefClick afterwards refers to the new object, not the
			// previous one.
			TextPic.HrefClickEvent onHrefClick = (TextPic.HrefClickEvent)LuaInterface.ToLua.CheckObject(L, 2, typeof(TextPic.HrefClickEvent));
			textPic.onHrefClick = onHrefClick;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index onHrefClick on a nil value");
		}
	}
}
