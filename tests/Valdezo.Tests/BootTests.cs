/*
 * Steps a ScreenResizeWait through simulated frames with scene loads recorded, expecting none
 * within twenty frames and only PreTitleScene by twenty-five.
 */
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Scene.ScreenResize;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Valdezo.Tests
{
    /// <summary>The boot scene waits for the screen to settle, then loads PreTitle.</summary>
    public class BootTests
    {
        [Fact]
        public void BootLoadsPreTitleOnceTheScreenSizeStaysTheSame()
        {
            var loaded = new List<string>();
            // Loads are recorded rather than built, so the assertions see each requested scene
            // name in order.
            EngineHost.SceneBuilder = name => loaded.Add(name);
            new GameObject("ScreenResize").AddComponent<ScreenResizeWait>();

            for (int i = 0; i < 20; i++) {
                EngineHost.Step(1.0f / 30);
            }
            Assert.Empty(loaded);

            for (int i = 0; i < 5; i++) {
                EngineHost.Step(1.0f / 30);
            }
            // Comparing the whole list also checks that PreTitleScene was requested once, not
            // again on later frames.
            Assert.Equal(new[] { "PreTitleScene" }, loaded);
        }
    }
}
