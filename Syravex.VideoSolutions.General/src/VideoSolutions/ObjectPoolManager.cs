using System;
using System.Collections.Generic;

namespace Syravex.VideoSolutions
{
    /// <summary>
    /// An object that can be kept in an <see cref="ObjectPoolManager"/> pool: it makes new
    /// instances of itself and is reset when it comes back to the pool.
    /// </summary>
    public interface IPoolableObject
    {
        /// <summary>A new object of the pool (the context is the one the pool was registered with).</summary>
        IPoolableObject Create(object context);

        /// <summary>Makes a returned object ready for its next user.</summary>
        void Reset();
    }

    /// <summary>
    /// Named pools of reusable objects. A checked-out object is taken from the pool's idle objects
    /// or made by the pool's prototype; a checked-in object is reset and kept idle, up to the
    /// pool's size. Objects idle for longer than the pool's idle time are disposed.
    /// </summary>
    public class ObjectPoolManager
    {
        private sealed class Pool
        {
            public IPoolableObject Prototype;
            public object Context;
            public int MaxIdle;
            public TimeSpan IdleTime;
            public readonly LinkedList<KeyValuePair<IPoolableObject, DateTime>> Idle = new LinkedList<KeyValuePair<IPoolableObject, DateTime>>();
        }

        private readonly Dictionary<string, Pool> m_pools = new Dictionary<string, Pool>();

        /// <summary>True when a pool of that name is registered.</summary>
        public bool IsPoolRegistered(string poolName)
        {
            lock (m_pools) return m_pools.ContainsKey(poolName);
        }

        /// <summary>
        /// Registers a pool whose objects the prototype makes (the prototype is its first idle
        /// object); at most maxIdle objects are kept idle, each for at most idleTimeInMs.
        /// </summary>
        public void Register(IPoolableObject prototype, string poolName, int maxIdle, int idleTimeInMs, object context)
        {
            if (prototype == null) throw new ArgumentNullException("prototype");
            if (poolName == null) throw new ArgumentNullException("poolName");
            Pool pool = new Pool { Prototype = prototype, Context = context, MaxIdle = maxIdle, IdleTime = TimeSpan.FromMilliseconds(idleTimeInMs) };
            pool.Idle.AddLast(new KeyValuePair<IPoolableObject, DateTime>(prototype, DateTime.UtcNow));
            lock (m_pools) m_pools.Add(poolName, pool);
        }

        /// <summary>An idle object of the pool, or a new one when none is idle.</summary>
        public object Checkout(string poolName)
        {
            Pool pool = GetPool(poolName);
            List<IPoolableObject> expired;
            IPoolableObject item = null;
            lock (pool)
            {
                expired = TakeExpired(pool);
                if (pool.Idle.Count > 0)
                {
                    item = pool.Idle.Last.Value.Key;
                    pool.Idle.RemoveLast();
                }
            }
            DisposeAll(expired);
            return item ?? pool.Prototype.Create(pool.Context);
        }

        /// <summary>Resets the object and keeps it idle in its pool (disposes it when the pool is full).</summary>
        public void Checkin(object item, string poolName)
        {
            IPoolableObject poolable = item as IPoolableObject;
            if (poolable == null) throw new ArgumentException("A poolable object is expected.", "item");
            Pool pool = GetPool(poolName);
            poolable.Reset();
            List<IPoolableObject> expired;
            bool kept = false;
            lock (pool)
            {
                expired = TakeExpired(pool);
                if (pool.Idle.Count < pool.MaxIdle)
                {
                    pool.Idle.AddLast(new KeyValuePair<IPoolableObject, DateTime>(poolable, DateTime.UtcNow));
                    kept = true;
                }
            }
            if (!kept) expired.Add(poolable);
            DisposeAll(expired);
        }

        private Pool GetPool(string poolName)
        {
            lock (m_pools)
            {
                Pool pool;
                if (!m_pools.TryGetValue(poolName, out pool))
                    throw new ArgumentException("No pool is registered as " + poolName, "poolName");
                return pool;
            }
        }

        private static List<IPoolableObject> TakeExpired(Pool pool)
        {
            List<IPoolableObject> expired = new List<IPoolableObject>();
            DateTime limit = DateTime.UtcNow - pool.IdleTime;
            while (pool.Idle.Count > 0 && pool.Idle.First.Value.Value < limit)
            {
                expired.Add(pool.Idle.First.Value.Key);
                pool.Idle.RemoveFirst();
            }
            return expired;
        }

        private static void DisposeAll(List<IPoolableObject> items)
        {
            foreach (IPoolableObject item in items)
            {
                IDisposable disposable = item as IDisposable;
                if (disposable != null) disposable.Dispose();
            }
        }
    }
}
