/*
 * Keeps named one-shot timers that fire a Lua function once server time passes their end time. Lua
 * code adds or replaces timers by key, and Tick, called repeatedly from outside, checks them
 * against GameTime's server time. Tick collects expired keys in a scratch list, then removes each
 * timer and runs it. A timer fires at most once unless it is added again.
 */
using LuaInterface;
using System;
using System.Collections.Generic;

namespace Syvelio.Common
{
    /// <summary>
    /// 计时器管理器
    /// </summary>
    public class TimerManager : IManager
    {
        /// <summary>
        /// Created lazily on first access to Instance.
        /// </summary>
        private static TimerManager instance = null;

        private Dictionary<string, TimerItem> timerDic = new Dictionary<string, TimerItem>();

        /// <summary>
        /// Expired keys are gathered here because entries cannot be removed from the dictionary
        /// while it is being enumerated.
        /// </summary>
        private List<string> timeOutList = new List<string>();

        /// <summary>
        /// 计时器管理器
        /// </summary>
        public static TimerManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TimerManager();
                }

                return instance;
            }
        }

        /// <summary>
        /// 添加计时
        /// </summary>
        /// <param name="key">唯一key</param>
        /// <param name="endTime">到期时间</param>
        /// <param name="func">回调</param>
        public void AddTimer(string key, int endTime, LuaFunction func)
        {
            TimerItem item = null;
            // Adding an existing key replaces its end time and callback rather than adding a
            // second timer.
            if (timerDic.ContainsKey(key))
            {
                item = timerDic[key];
            }
            else
            {
                item = new TimerItem();
            }
            item.EndTime = endTime;
            // A null func still makes a valid timer that does nothing when it fires.
            item.Action = () => { if (func != null) func.Call(); };
            timerDic[key] = item;
        }

        /// <summary>
        /// 移除计时
        /// </summary>
        /// <param name="key">唯一key</param>
        public void RemoveTimer(string key)
        {
            if (timerDic.ContainsKey(key))
            {
                timerDic.Remove(key);
            }
        }

        /// <summary>
        /// 计时tick
        /// </summary>
        public void Tick()
        {
            // With no timers, it returns early and skips the server time lookup.
            if (timerDic.Count <= 0)
            {
                return;
            }
            var time = GameTime.Instance.GetServerTime();
            var itr = timerDic.GetEnumerator();
            while (itr.MoveNext())
            {
                // Fires only when server time is strictly greater than EndTime. An EndTime of 100
                // does not fire at time 100.
                if (time > itr.Current.Value.EndTime)
                {
                    timeOutList.Add(itr.Current.Key);
                }
            }
            if (timeOutList.Count > 0)
            {
                for (int i = 0; i < timeOutList.Count; ++i)
                {
                    var key = timeOutList[i];
                    TimerItem item;
                    // Skips keys that are no longer in the dictionary.
                    if (!timerDic.TryGetValue(key, out item))
                    {
                        continue;
                    }
                    // Removed before the callback runs, so a callback that adds the same key again
                    // keeps its new timer.
                    timerDic.Remove(key);
                    item.Action();
                }
                timeOutList.Clear();
            }
        }

        /// <summary>
        /// 清除所有计时器
        /// </summary>
        public void Clear()
        {
            timerDic.Clear();
        }

        /// <summary>
        /// 单项数据
        /// </summary>
        private class TimerItem
        {
            /// <summary>
            /// 唯一key
            /// </summary>
            public string key
            {
                get;
                set;
            }

            /// <summary>
            /// 到期时间
            /// </summary>
            public int EndTime
            {
                get;
                set;
            }

            /// <summary>
            /// 自动回调
            /// </summary>
            public Action Action
            {
                get;
                set;
            }
        }
    }
}
