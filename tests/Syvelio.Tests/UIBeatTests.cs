using UnityEngine;
using Xunit;

namespace Syvelio.Tests
{
    [Collection("Engine")]
    public class UIBeatTests
    {
        [Fact]
        public void BeatPulsesTheScaleUpToItsLimitAndBackToOne()
        {
            GameHost.Start();
            var beat = new GameObject("beat").AddComponent<UIBeat>();
            EngineHost.RunFrames(1, 0.1f);
            beat.Beat();

            float peak = 0f;
            for (int i = 0; i < 12; i++)
            {
                EngineHost.Frame(0.1f);
                peak = Mathf.Max(peak, beat.transform.localScale.x);
            }

            Assert.Equal(1.2f, peak, 3);
            Assert.Equal(Vector3.one, beat.transform.localScale);
        }
    }
}
