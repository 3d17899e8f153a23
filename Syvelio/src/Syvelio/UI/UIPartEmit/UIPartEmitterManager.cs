/*
 * Keeps one UIPartEmitter per string id and creates each on demand under the top layer of the main
 * UI root. Callers first call an InitEmitter or InitEmitterByRes overload, which creates or reuses
 * the emitter and sets its completion callback. They then call Emit with the same id; Emit does
 * nothing for an id that was never initialised. The LuaFunction overloads wrap the Lua callback in
 * an Action, and the NoToLua overloads take a C# Action directly.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Syvelio.Common;
using LuaInterface;

namespace Syvelio.UI.UIPartEmit
{
    public class UIPartEmitterManager : TSingleton<UIPartEmitterManager>
    {
        Dictionary<string, UIPartEmitter> emitterDic = new Dictionary<string, UIPartEmitter>();

        protected override void OnResetInstance()
        {
            // Drops every entry, so a later init with a known id creates a new emitter object.
            emitterDic.Clear();
        }

        public void InitEmitter(string id, GameObject itemTemplate, LuaFunction luaCallBack)
        {
            UIPartEmitter emitter = null;
            if (!emitterDic.TryGetValue(id, out emitter))
            {
                emitter = CreateEmitter(id);
            }
            // Calling again with an existing id reuses the emitter and replaces its template and
            // callback.
            emitter.Init(id,
                itemTemplate,
                (emitterID) =>
                {
                    if (luaCallBack != null)
                    {
                        luaCallBack.Call(emitterID);
                        // Disposing right after the call releases the Lua reference that this
                        // wrapper holds.
                        luaCallBack.Dispose();
                    }
                });
        }

        /// <summary>
        /// NoToLua keeps this overload out of the Lua bindings, so Lua only sees the LuaFunction
        /// variant.
        /// </summary>
        [NoToLua]
        public void InitEmitter(string id, GameObject itemTemplate, System.Action<string> callBack)
        {
            UIPartEmitter emitter = null;
            if (!emitterDic.TryGetValue(id, out emitter))
            {
                emitter = CreateEmitter(id);
            }
            emitter.Init(id,
                itemTemplate,
                (emitterID) =>
                {
                    if (callBack != null)
                    {
                        callBack(emitterID);
                    }
                });
        }

        public void InitEmitterByRes(string id, string resPath, LuaFunction luaCallBack)
        {
            UIPartEmitter emitter = null;
            if (!emitterDic.TryGetValue(id, out emitter))
            {
                emitter = CreateEmitter(id);
            }
            emitter.Init(id,
                resPath,
                (emitterID) =>
                {
                    if (luaCallBack != null)
                    {
                        luaCallBack.Call(emitterID);
                        luaCallBack.Dispose();
                    }
                });
        }
        [NoToLua]
        public void InitEmitterByRes(string id, string resPath, System.Action<string> callBack)
        {
            UIPartEmitter emitter = null;
            if (!emitterDic.TryGetValue(id, out emitter))
            {
                emitter = CreateEmitter(id);
            }
            emitter.Init(id,
                resPath,
                (emitterID) =>
                {
                    if (callBack != null)
                    {
                        callBack(emitterID);
                    }
                });
        }

        public void Emit(string id, int count, Vector3 from, Vector3 to)
        {
            UIPartEmitter emitter = null;
            if (!emitterDic.TryGetValue(id, out emitter))
            {
                return;
            }
            // This test also catches an emitter whose GameObject was destroyed, because Unity
            // objects compare equal to null after destruction.
            if (emitter == null)
            {
                return;
            }

            emitter.Emit(count, from, to);
        }

        UIPartEmitter CreateEmitter(string id)
        {
            GameObject root = new GameObject(id);
            UIPartEmitter emitter = root.AddComponent<UIPartEmitter>();
            Transform rootTrans = emitter.transform;
            // Parenting without keeping the world position puts the emitter in the top layer's
            // local space, where its items move by anchoredPosition.
            rootTrans.SetParent(TSingletonMono<uGUI_Init>.Instance.GetUINode(uGUI_Init.UINodeEnum.MainUIRootTopLayer).transform, false);
            emitterDic[id] = emitter;
            return emitter;
        }


    }
}
