/*
 * Holds one prefab's pooled instances in a FIFO queue plus the parent transform that new copies
 * join, and hands out inactive ones.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CalsaLio.Implement {
    internal class PoolInstance {

		private Queue<ObjectInstance> _queue = new Queue<ObjectInstance>();

		public Transform PoolHolder { get; private set; }

		public PoolInstance(Transform poolHolder) {
			PoolHolder = poolHolder;
		}

		public void Enqueue(ObjectInstance objectInstance) {
			_queue.Enqueue(objectInstance);
		}

		public ObjectInstance Dequeue() {
			return _queue.Dequeue();
		}

		/// <summary>
		/// Deactivates each queued object but keeps it in the queue for reuse.
		/// </summary>
		public void Clear() {
			foreach (var obj in _queue) {
				obj.Recycle();
			}
		}

		public ObjectInstance GetFreeObject() {

			// Rotates at most one full pass, dropping destroyed entries; e.g. [A active, B
			// inactive, C] returns B and leaves [C, A, B]. Returns null when every entry is active
			// or the queue is empty.
			for (int i = _queue.Count; i > 0; i--) {
				var obj = _queue.Dequeue();
				if (obj != null && obj.GameObject != null) {
                    _queue.Enqueue (obj);
					if (!obj.GameObject.activeSelf) {
						return obj;
					}
				}
			}
				

			return null;

		}
	}
}
