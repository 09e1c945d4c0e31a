using System;

namespace SYMETRO.SaveX
{
    /// <summary>
    /// One saved key and its value as text. The parameterless constructor is for XmlSerializer.
    /// </summary>
    [Serializable]
    public class Entry
    {
        public string Key;
        public string Value;

        public Entry()
        {
        }

        public Entry(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }
}
