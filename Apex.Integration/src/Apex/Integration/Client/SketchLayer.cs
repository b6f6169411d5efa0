/*
 * A serializable layer record holding a name and a hidden flag, both set by the constructor and
 * writable afterwards.
 */
using System;

namespace Apex.Integration.Client
{
    [Serializable]
    internal sealed class SketchLayer : ISketchLayer
    {
        public SketchLayer(string name, bool hidden)
        {
            Name = name;
            Hidden = hidden;
        }
        #region ISketchLayer Members

        public string Name { get; set; }

        public bool Hidden { get; set; }
        #endregion
    }
}
