/*
 * Fades a MeshRenderer by writing the alpha to the _Alpha float of its material.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Syvelio.World.EntityEffect
{
    public class FadeInMeshItem : FadeInItem
    {
        private MeshRenderer meshRenderer;
        private Material mat;

        void Awake()
        {
            // The switch must already be on when Awake runs; otherwise no material is fetched and
            // SetAlpha never has any effect.
            if (!FadeInEntity.EnableFadeIn) return;
            meshRenderer = GetComponent<MeshRenderer>();
            mat = meshRenderer.material;
        }

        public override void SetAlpha(float alpha)
        {
            if (mat != null)
            {
                mat.SetFloat("_Alpha", alpha);
            }
        }
    }
}
