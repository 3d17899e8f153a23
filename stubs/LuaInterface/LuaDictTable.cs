// Stand-in for tolua#'s LuaDictTable: the key/value pairs of a Lua table, enumerable as
// DictionaryEntry (the enumerator's Reset works).
using System;
using System.Collections;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaDictTable : IEnumerable<DictionaryEntry>, IDisposable
    {
        private List<DictionaryEntry> entries;

        internal LuaDictTable(List<DictionaryEntry> entries)
        {
            this.entries = entries;
        }

        public IEnumerator<DictionaryEntry> GetEnumerator()
        {
            return entries.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            entries = new List<DictionaryEntry>();
        }
    }
}
