/*
 * Checks the object pools of HF.GO: a pool of copies is made from a prefab, ReuseObject hands
 * copies out in turn, the resizing variant grows the pool when every copy is busy, and recycling
 * deactivates copies. Item counts the OnObjectReuse and OnRecycle calls the pool makes. Each test
 * starts from a reset framework.
 */
using System;
using UnityEngine;
using Xunit;

namespace Tests.Framework
{
    public class PoolTests
    {
        public class Item : MonoBehaviour, IPoolObject
        {
            public int reused, recycled;
            public void OnObjectReuse() { reused++; }
            public void OnRecycle() { recycled++; }
        }

        public PoolTests() { FrameworkFixture.Reset(); }

        static GameObject Prefab()
        {
            // Each call makes a new prefab, which has no pool until CreatePool is called for it.
            var prefab = new GameObject("item");
            prefab.AddComponent<Item>();
            EngineHost.MarkPrefab(prefab);
            return prefab;
        }

        static GameObject Reuse(GameObject prefab, bool resize = false)
        {
            return resize ? HF.GO.ReuseObjectWithResizePool(prefab, Vector3.zero, Quaternion.identity)
                : HF.GO.ReuseObject(prefab, Vector3.zero, Quaternion.identity);
        }

        [Fact]
        public void PoolHandsOutItsObjectsInTurn()
        {
            var prefab = Prefab();
            var holder = new GameObject("holder").transform;
            // Two copies, parented under holder as the parent assert below shows.
            HF.GO.CreatePool(prefab, 2, holder);
            var a = HF.GO.ReuseObject(prefab, new Vector3(1, 2, 0), Quaternion.identity);
            var b = Reuse(prefab);
            Assert.NotSame(a, b);
            Assert.True(a.activeSelf && b.activeSelf);
            Assert.Equal(new Vector3(1, 2, 0), a.transform.position);
            Assert.Same(holder, a.transform.parent);
            // The pool has two copies, so the third request comes round to a again even though it
            // is still active; a has now been reused twice.
            Assert.Same(a, Reuse(prefab));
            Assert.Equal(2, a.GetComponent<Item>().reused);

            // Copies destroyed with their scene are replaced, not handed out.
            UnityEngine.Object.Destroy(a);
            UnityEngine.Object.Destroy(b);
            var c = Reuse(prefab);
            Assert.True(c && c.activeSelf);
        }

        [Fact]
        public void ResizingPoolTakesAFreeObjectOrGrowsWhenNoneIsFree()
        {
            var prefab = Prefab();
            HF.GO.CreatePool(prefab, 1);
            var a = Reuse(prefab, true);
            // a is still active, so the one-copy pool is expected to grow and give a new object.
            var b = Reuse(prefab, true);
            Assert.NotSame(a, b);
            a.SetActive(false);
            // Once a is inactive it is free again and comes back; with a active once more, the
            // next call grows the pool again.
            Assert.Same(a, Reuse(prefab, true));
            Assert.NotSame(a, Reuse(prefab, true));
        }

        [Fact]
        public void RecyclingFreesEveryObjectAndUnknownPrefabsCannotBeReused()
        {
            var prefab = Prefab();
            var other = Prefab();
            HF.GO.CreatePool(prefab, 2);
            HF.GO.CreatePool(other, 1);
            var a = Reuse(prefab);
            var o = Reuse(other);
            // Recycling one prefab's pool deactivates its copies and calls OnRecycle once on a,
            // and leaves the other pool's copy active.
            HF.GO.RecyclePool(prefab);
            Assert.False(a.activeSelf);
            Assert.True(o.activeSelf);
            Assert.Equal(1, a.GetComponent<Item>().recycled);
            HF.GO.RecyclePools();
            Assert.False(o.activeSelf);
            // A prefab no pool was made for makes both variants throw exactly Exception, since
            // Assert.Throws does not accept subclasses.
            Assert.Throws<Exception>(() => Reuse(Prefab()));
            Assert.Throws<Exception>(() => Reuse(Prefab(), true));
        }
    }
}
