/*
 * Sends one fade command to a list of FadeInItem components. The owner calls Reset to start every
 * item's fade at the shared speed, then calls UpdateAlpha each frame with the elapsed time, or
 * calls SetAlpha to force a value. The static EnableFadeIn switch guards every call, so while it
 * is false the items are never touched.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Syvelio.Common;

namespace Syvelio.World.EntityEffect
{
    public class FadeInEntity : CachedMono
    {
        /// <summary>
        /// 是否启用FadeIn特效，特定实体无效
        /// </summary>
        public static bool EnableFadeIn;

        public List<FadeInItem> fadeInItems = new List<FadeInItem>();

        public float fadeInSpeed = 0.5f;

        public void AddItem(FadeInItem item)
        {
            if (item == null) return;
            fadeInItems.Add(item);
        }

        public void RemoveItem(FadeInItem item)
        {
            if (item == null) return;
            fadeInItems.Remove(item);
        }

        public void Reset(float fadeInSpeed, bool fadeIn)
        {
            this.fadeInSpeed = fadeInSpeed;
            Reset(fadeIn);
        }

        public void Reset(bool fadeIn)
        {
            // Reset(float, bool) stores the new speed before this check, so the speed is kept even
            // while the switch is off.
            if (!EnableFadeIn) return;
            for (int i = 0; i < fadeInItems.Count; i++)
                fadeInItems[i].Reset(this.fadeInSpeed, fadeIn);
        }

        public void SetAlpha(float alpha)
        {
            if (!EnableFadeIn) return;
            for (int i = 0; i < fadeInItems.Count; i++)
                fadeInItems[i].SetAlpha(alpha);
        }

        public void UpdateAlpha(float deltaTime)
        {
            if (!EnableFadeIn) return;
            for (int i = 0; i < fadeInItems.Count; i++)
                fadeInItems[i].UpdateAlpha(deltaTime);
        }
    }

}
