/*
 * Holds an immutable, serializable name/value pair implementing ITag, whose values are set only by
 * the constructor.
 */
using System;
using Apex.Integration.Client;

namespace Apex.Integration.Server
{
    [Serializable]
    public sealed class TagProxy : ITag
    {
        public string Name { get; private set; }
        public string Value { get; private set; }


        public TagProxy(string name, string value)
        {
            Name = name;
            Value = value;
        }


        public override string ToString()
        {
            // A null part prints as "(null)", so name "a" with value null gives "a : (null)".
            return (Name ?? "(null)") + " : " + (Value ?? "(null)");
        }
    }
}
