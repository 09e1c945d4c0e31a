/*
 * Holds a save file's entries as a serializable list; deleting a key removes every entry with that
 * key and does nothing if none match.
 */
using System;
using System.Collections.Generic;

namespace SYMETRO.SaveX
{
    [Serializable]
    public class SerializableSaveFile
    {
        public List<Entry> Entries;
        public SerializableSaveFile()
        {
            Entries = new List<Entry>();
        }

        public void DeleteKey(string key)
        {
            Entries.RemoveAll(s => s.Key == key);
        }

    }
}
