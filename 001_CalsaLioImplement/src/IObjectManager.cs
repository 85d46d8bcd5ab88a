/*
 * Object pools keyed by prefab: CreatePool makes one of poolSize under an optional holder, the
 * Reuse calls hand out an instance at a position and rotation, and RecyclePool and RecyclePools
 * act on one pool or on all.
 */
using UnityEngine;

public interface IObjectManager
{
    void CreatePool(GameObject prefab, int poolSize, Transform poolHolder = null);
    GameObject ReuseObject(GameObject prefab, Vector3 position, Quaternion rotation);
    GameObject ReuseObjectWithResizePool(GameObject prefab, Vector3 position, Quaternion rotation);
    void RecyclePools();
    void RecyclePool(GameObject prefab);
}
