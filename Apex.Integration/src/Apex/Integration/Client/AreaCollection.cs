/*
 * Exposes an array of AreaProxy objects as a fixed-size, read-only collection of client Area
 * objects. The constructor wraps every proxy once, in order. The indexer, Count, enumeration,
 * CopyTo and sync members then all delegate to that same array.
 */
using System;
using System.Collections;
using Apex.Integration.Server;

namespace Apex.Integration.Client
{
    [Serializable]
    sealed class AreaCollection : IAreaCollection, ICollection, IEnumerable
    {
        Area[] _areas;


        public AreaCollection(AreaProxy[] areas)
        {
            // A null areas argument throws NullReferenceException here, and an empty array gives
            // an empty collection.
            _areas = new Area[areas.Length];
            for (int i = 0; i < areas.Length; i++)
            {
                _areas[i] = new Area(areas[i]);
            }
        }



        #region IAreaCollection Members

        public IArea this[int index]
        {
            // An index outside 0 to Count-1 throws IndexOutOfRangeException from the array.
            get { return _areas[index]; }
        }

        #endregion

        #region ICollection Members

        public int Count
        {
            get { return _areas.Length; }
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return _areas.GetEnumerator();
        }

        #endregion

        #region ICollection Members

        public object SyncRoot
        {
            get { return _areas.SyncRoot; }
        }

        public bool IsSynchronized
        {
            get { return _areas.IsSynchronized; }
        }

        public void CopyTo(Array array, int index)
        {
            _areas.CopyTo(array, index);
        }

        #endregion



    }
}
