using System;
using System.Collections.Generic;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// The style settings and commands of an entity; Set keeps one of each type.
    /// </summary>
    [Serializable]
    public class ModifierList : List<object>
    {
        public void Add(params object[] modifiers)
        {
            AddRange(modifiers);
        }

        public object Find(Type type)
        {
            return FindLast(m => type.IsInstanceOfType(m));
        }

        public void Set(object modifier)
        {
            Remove(modifier.GetType());
            base.Add(modifier);
        }

        public void Remove(Type type)
        {
            RemoveAll(m => type.IsInstanceOfType(m));
        }
    }
}
