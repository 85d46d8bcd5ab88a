using UnityEngine;
using System.Collections.Generic;
using System;

namespace CalsaLio.Implement {

    internal class ObjectManager : IObjectManager {

        /// <summary>
        /// Static, so every ObjectManager instance shares the same pools. Keys are the template's
        /// instance ID, one pool per template.
        /// </summary>
        private static IDictionary<int, PoolInstance> _poolObjects = new Dictionary<int, PoolInstance>();

        /// <summary>
        /// Create the pool object
        /// </summary>
        /// <param name="prefab"></param>
        /// <param name="poolSize"></param>
        /// <param name="poolHolder"></param>
        public void CreatePool(GameObject prefab, int poolSize, Transform poolHolder = null) {

            var prefabId = prefab.GetInstanceID();

            // Calling again for an existing template does nothing, even with a larger size or a
            // different holder.
            if (!_poolObjects.ContainsKey(prefabId)) {

                _poolObjects.Add(prefabId, new PoolInstance(poolHolder));

                for (var i = 0; i < poolSize; i++) {
                    // Each copy starts inactive, which is how a free object is recognised later.
                    var obj = new ObjectInstance(GameObject.Instantiate(prefab));
                    obj.Parent = poolHolder;
                    _poolObjects[prefabId].Enqueue(obj);
                }
            }

        }

        /// <summary>
        /// Reuse the objects
        /// </summary>
        /// <param name="prefab"></param>
        /// <param name="position"></param>
        /// <param name="rotation"></param>
        /// <returns></returns>
        public GameObject ReuseObject(GameObject prefab, Vector3 position, Quaternion rotation) {

            var prefabId = prefab.GetInstanceID();

            if (_poolObjects.ContainsKey(prefabId)) {

                // Rotates the queue: the oldest object is handed out and moved to the back,
                // whether or not it is still in use. A live object can be taken over and
                // repositioned; a destroyed one (e.g. with its scene) is replaced by a new copy.
                // Throws if the pool was created with size zero.
                var obj = _poolObjects[prefabId].Dequeue();
                if (obj.GameObject == null) {
                    obj = new ObjectInstance(GameObject.Instantiate(prefab));
                    obj.Parent = _poolObjects[prefabId].PoolHolder;
                }
                _poolObjects[prefabId].Enqueue(obj);
                obj.Reuse(position, rotation);
                return obj.GameObject;
            }
            else {
                // Pools must be created with CreatePool before any object is taken.
                throw new Exception("[ObjectManager.ReuseObject] Not reusable object when the object pool has not been created");
            }
        }

        /// <summary>
        /// Reuse the object and resize pool when the pool is full.
        /// The resized pool will alway add on the right end of the element
        /// </summary>
        /// <param name="prefab"></param>
        /// <param name="position"></param>
        /// <param name="rotation"></param>
        /// <returns></returns>
        public GameObject ReuseObjectWithResizePool(GameObject prefab, Vector3 position, Quaternion rotation) {

            var prefabId = prefab.GetInstanceID();

            if (_poolObjects.ContainsKey(prefabId)) {

                PoolInstance pool = _poolObjects[prefabId];

                // Null means every live object in the pool is active, or the pool is empty.
                ObjectInstance obj = pool.GetFreeObject();

                /* Pool is full, resize it by create a new object then add to object pool */
                if (obj == null) {
                    // The new object goes to the back of the queue, so the pool grows by one each
                    // time no object is free.
                    obj = new ObjectInstance(GameObject.Instantiate(prefab));
                    obj.Parent = pool.PoolHolder;
                    pool.Enqueue(obj);
                }

                obj.Reuse(position, rotation);

                return obj.GameObject;

            }
            else {
                throw new Exception("[ObjectManager.ReuseObjectWithResizePool] Not reusable object when the object pool has not been created");
            }
        }

        /// <summary>
        /// Recycle the pools
        /// </summary>
        public void RecyclePools() {
            // Only deactivates objects; pools stay registered and keep their instances.
            foreach (var objectKeyPair in _poolObjects) {
                PoolInstance pool = objectKeyPair.Value;
                pool.Clear();
            }
        }

        /// <summary>
        /// Recycle the selected pool
        /// </summary>
        /// <param name="prefab"></param>
        public void RecyclePool(GameObject prefab) {

            var prefabId = prefab.GetInstanceID();

            // Unknown templates are ignored here, unlike the reuse methods, which throw.
            if (_poolObjects.ContainsKey(prefabId)) {
                _poolObjects[prefabId].Clear();
            }

        }

    }
}
