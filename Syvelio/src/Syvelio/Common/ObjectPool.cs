/*
 * Pools objects per type, keyed by the type's name string. Get reuses a returned instance or
 * creates one with a public parameterless constructor and records it, Return queues an instance
 * for reuse, and GetUnique hands out one shared instance per type. GetUnique reads the same record
 * list that Get fills, so after a Get it returns the first instance Get created, even if that
 * instance is still in use.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Syvelio.Common
{
    public class ObjectPool : TSingleton<ObjectPool>
    {
        private Dictionary<string, Queue<object>> avaliableObjs = new Dictionary<string, Queue<object>>();
        private Dictionary<string, List<object>> existObjs = new Dictionary<string, List<object>>();

        public T Get<T>() where T : class
        {
            Type type = typeof(T);
            string key = type.ToString();
            Queue<object> freeObjs = null;
            avaliableObjs.TryGetValue(key, out freeObjs);
            if (freeObjs == null)
            {
                freeObjs = new Queue<object>();
                avaliableObjs[key] = freeObjs;
            }
            object obj = null;
            if (freeObjs.Count == 0)
            {
                // Only new instances are recorded; a dequeued one is already in the list.
                obj = Activator.CreateInstance<T>();
                List<object> objs = null;
                existObjs.TryGetValue(key, out objs);
                if (objs == null)
                {
                    objs = new List<object>();
                    existObjs[key] = objs;
                }
                objs.Add(obj);
            }
            else
            {
                obj = freeObjs.Dequeue();
            }
            return obj as T;
        }

        public T GetUnique<T>() where T : class
        {
            Type type = typeof(T);
            string key = type.ToString();
            List<object> uniqueObjs = null;
            existObjs.TryGetValue(key, out uniqueObjs);
            if (uniqueObjs == null)
            {
                uniqueObjs = new List<object>();
                existObjs[key] = uniqueObjs;
            }
            object obj = null;
            if (uniqueObjs.Count == 0)
            {
                obj = Activator.CreateInstance<T>();
                uniqueObjs.Add(obj);
            }
            else
            {
                obj = uniqueObjs[0];
            }
            return obj as T;
        }

        public void Return<T>(T obj)
        {
            Type type = typeof(T);
            // The key comes from the compile-time T, so returning a derived object through a
            // base-typed variable queues it under the base type's name.
            string key = type.ToString();
            Queue<object> freeObjs = null;
            avaliableObjs.TryGetValue(key, out freeObjs);
            if (freeObjs == null)
            {
                freeObjs = new Queue<object>();
                avaliableObjs[key] = freeObjs;
            }
            // Contains scans the queue, so returning the same instance twice while it waits queues
            // it only once; instances the pool did not create are accepted too.
            if (!freeObjs.Contains(obj))
            {
                freeObjs.Enqueue(obj);
            }
        }
    }
}
