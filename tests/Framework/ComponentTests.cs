/*
 * Checks the component registry HF.GC, which keeps MonoBehaviours under their type or under a name
 * and hands them back typed. Each test starts from a reset framework, and the empty Panel and
 * Other behaviours let a lookup by the wrong type be seen to fail.
 */
using UnityEngine;
using Xunit;

namespace Tests.Framework
{
    public class ComponentTests
    {
        class Panel : MonoBehaviour { }
        class Other : MonoBehaviour { }

        public ComponentTests() { FrameworkFixture.Reset(); }

        [Fact]
        public void ComponentIsFoundByItsTypeAndByName()
        {
            var panel = new GameObject("panel").AddComponent<Panel>();
            HF.GC.Attach(panel);
            // The same component is registered both under its type and under a name, and both
            // lookups must give it.
            HF.GC.Attach("ui.panel", panel, false);
            Assert.Same(panel, HF.GC.Find<Panel>());
            Assert.Same(panel, HF.GC.Find<Panel>("ui.panel"));
            Panel found;
            Assert.True(HF.GC.TryFind(out found));
            Assert.Same(panel, found);
        }

        [Fact]
        public void WrongTypeOrRemovedNameGivesNull()
        {
            var panel = new GameObject("panel").AddComponent<Panel>();
            HF.GC.Attach("ui.wrong", panel, false);
            // A lookup by name with a type the stored component does not have gives null.
            Assert.Null(HF.GC.Find<Other>("ui.wrong"));
            HF.GC.Remove<Panel>("ui.wrong");
            Assert.Null(HF.GC.Find<Panel>("ui.wrong"));
            Assert.Null(HF.GC.Find<Panel>("ui.never"));
        }

        [Fact]
        public void FirstRegistrationCanKeepTheComponentAcrossSceneLoads()
        {
            var kept = new GameObject("kept").AddComponent<Panel>();
            var later = new GameObject("later").AddComponent<Panel>();
            HF.GC.Attach("ui.kept", kept, true);
            HF.GC.Attach("ui.kept", later, true);
            // Loading an empty scene 0 is expected to destroy later but keep kept, the component
            // first attached under the name with true.
            EngineHost.RegisterScene(0, () => { });
            EngineHost.LoadScene(0);
            Assert.True(kept);
            Assert.False(later);
            // The name still resolves to later, the last one attached, even though that object did
            // not survive the load.
            Assert.Same(later, HF.GC.Find<Panel>("ui.kept"));
        }
    }
}
