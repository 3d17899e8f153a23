/*
 * Base for one fading component: Reset starts a fade from zero, and UpdateAlpha advances it by
 * deltaTime times speed, passes the value scaled by maxAlpha to the subclass's SetAlpha, and stops
 * once it reaches one.
 */
using UnityEngine;
using Syvelio.Common;

namespace Syvelio.World.EntityEffect
{
    public abstract class FadeInItem : CachedMono
    {
        public float maxAlpha = 1;
        private float currentAlpha;
        private float fadeInSpeed = 1.0f;
        private bool fadeIn = false;

        public abstract void SetAlpha(float alpha);

        public void Reset(float fadeInSpeed, bool fadeIn)
        {
            // A fade that is already running is neither restarted nor given a new speed.
            if (this.fadeIn) return;
            this.fadeInSpeed = fadeInSpeed;
            currentAlpha = 0;
            this.fadeIn = fadeIn;
            // Applies alpha 0 at once when fadeIn is true; with false, nothing is set.
            UpdateAlpha(0);
        }

        public void UpdateAlpha(float deltaTime)
        {
            if (!fadeIn) return;
            // With speed 0.5 a full fade takes two seconds of accumulated deltaTime, e.g. 0.5
            // after one second and a clamped 1.0 after the next.
            currentAlpha += deltaTime * fadeInSpeed;
            currentAlpha = Mathf.Clamp01(currentAlpha);
            SetAlpha(currentAlpha * maxAlpha);
            if(Mathf.Approximately(currentAlpha, 1))
            {
                fadeIn = false;
            }
        }
    }

}
