/*
 * Holds a private list of layers copied from the given sequence when the collection is built, and
 * exposes it read-only by count, index and enumeration; the non-generic collection members all
 * forward to that same list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Apex.Integration.Client
{
    [Serializable]
    internal sealed class SketchLayerCollection : ISketchLayerCollection, ICollection, IEnumerable
    {
        private readonly List<ISketchLayer> _layers;

        public SketchLayerCollection(IEnumerable<ISketchLayer> layers)
        {
            // The new list is filled once, so later changes to the source sequence do not show up
            // here; a null sequence makes the list constructor throw.
            _layers = new List<ISketchLayer>(layers);
        }
        #region ISketchLayerCollection Members

        public int Count
        {
            get
            {
                return _layers.Count;
            }
        }

        public ISketchLayer this[int index]
        {
            get
            {
                // An index outside 0 to Count - 1 throws from the list indexer.
                return _layers[index];
            }
        }

        public IEnumerator<ISketchLayer> GetEnumerator()
        {
            return _layers.GetEnumerator();
        }
        #endregion
        #region ICollection Members

        object ICollection.SyncRoot
        {
            get
            {
                return ((ICollection)_layers).SyncRoot;
            }
        }

        bool ICollection.IsSynchronized
        {
            get
            {
                return ((ICollection)_layers).IsSynchronized;
            }
        }

        /// <summary>
        /// The target array needs room for Count layers starting at index, or the list's copy
        /// throws.
        /// </summary>
        void ICollection.CopyTo(Array array, int index)
        {
            ((ICollection)_layers).CopyTo(array, index);
        }
        #endregion
        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)_layers).GetEnumerator();
        }
        #endregion
    }
}
