// Stand-in for Zenject: memory pools of prefab clones, items kept inactive while in the pool.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zenject
{
    public abstract class MemoryPoolBase<TValue> where TValue : Component
    {
        readonly Stack<TValue> _inactive = new Stack<TValue>();
        Func<TValue> _make;
        Transform _group;

        public int NumTotal { get; private set; }
        public int NumInactive => _inactive.Count;

        internal void Fill(Func<TValue> make, Transform group, int size)
        {
            _make = make;
            _group = group;
            for (int i = 0; i < size; i++)
                _inactive.Push(New());
        }

        TValue New()
        {
            var item = _make();
            NumTotal++;
            OnCreated(item);
            item.transform.SetParent(_group, false);
            return item;
        }

        private protected TValue Take()
        {
            var item = _inactive.Count > 0 ? _inactive.Pop() : New();
            OnSpawned(item);
            return item;
        }

        public void Despawn(TValue item)
        {
            if (_inactive.Contains(item))
                throw new InvalidOperationException($"Tried to return an item to pool {GetType()} twice");
            OnDespawned(item);
            _inactive.Push(item);
        }

        protected virtual void OnCreated(TValue item) => item.gameObject.SetActive(false);

        protected virtual void OnSpawned(TValue item) => item.gameObject.SetActive(true);

        /// <summary>
        /// Despawned items are only deactivated here. Zenject's MonoMemoryPool also puts an item
        /// back under its original parent if it was moved.
        /// </summary>
        protected virtual void OnDespawned(TValue item) => item.gameObject.SetActive(false);
    }

    public class MonoMemoryPool<TValue> : MemoryPoolBase<TValue> where TValue : Component
    {
        public TValue Spawn()
        {
            var item = Take();
            Reinitialize(item);
            return item;
        }

        protected virtual void Reinitialize(TValue item)
        {
        }
    }

    public class MonoMemoryPool<TParam, TValue> : MemoryPoolBase<TValue> where TValue : Component
    {
        public TValue Spawn(TParam param)
        {
            var item = Take();
            Reinitialize(param, item);
            return item;
        }

        protected virtual void Reinitialize(TParam param, TValue item)
        {
        }
    }
}
