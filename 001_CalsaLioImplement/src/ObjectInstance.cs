using UnityEngine;

namespace CalsaLio.Implement {
    internal class ObjectInstance {

        private GameObject _gameObject;

        private Transform _transform;
        private bool _hasObjectPoolScript;
        private IPoolObject _poolObjectScript;

        /// <summary>
        /// Create a new object instance for the object pool using
        /// </summary>
        /// <param name="gameObject"></param>
        public ObjectInstance(GameObject gameObject) {

            _gameObject = gameObject;
            _transform = _gameObject.transform;
            // Looked up once here so that Reuse and Recycle avoid repeated component lookups.
            _poolObjectScript = _gameObject.GetComponent<IPoolObject>();

            if (_poolObjectScript != null) {
                _hasObjectPoolScript = true;
            }

            // Starts inactive because activeSelf is the only marker of a free object.
            _gameObject.SetActive(false);

        }

        /// <summary>
        /// Reuse the object and call object pool event
        /// </summary>
        /// <param name="position"></param>
        /// <param name="rotation"></param>
        public void Reuse(Vector3 position, Quaternion rotation) {

            // Activation happens before the move and before OnObjectReuse, so the callback sees an
            // active object at its new position.
            _gameObject.SetActive(true);
            _transform.position = position;
            _transform.rotation = rotation;

            if (_hasObjectPoolScript) {
                _poolObjectScript.OnObjectReuse();
            }
        }

        /// <summary>
        /// The parent of the object
        /// </summary>
        public Transform Parent {
            get {
                return _transform.parent; 
            }
            set {
                _transform.SetParent(value);
            }
        }

        public GameObject GameObject {
            get { return _gameObject; }
        }

        public void Recycle() {

            // Deactivating marks the object as free for GetFreeObject, and OnRecycle runs
            // afterwards.
            _gameObject.SetActive(false);

            if (_hasObjectPoolScript) {
                _poolObjectScript.OnRecycle();
            }

        }
    }
}
