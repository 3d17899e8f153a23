/*
 * Turns a pooled object into a clickable chest with an ID. SetupChest places it under the scene's
 * chest root, and OnClick reports the ID to the scene manager. OpenChest plays the opening clip
 * and, one second later, asks ChestManager to remove the chest.
 */
using UnityEngine;
using Syvelio.Common;

namespace Syvelio.Home.Chest
{
    class ChestEntity : CachedMono
    {
        public int ID { get; private set; }

        private Animation anim;
        /// <summary>
        /// When SetupChest runs before Start, anim is still null during that call, so the close
        /// clip is played here instead.
        /// </summary>
        void Start()
        {
            anim = GetComponent<Animation>();
            if (anim != null)
                anim.Play("close");
        }

        public void SetupChest(int id, Vector3 pos)
        {
            this.ID = id;
            CachedTransform.SetParent(Syvelio.Scene.HomeSceneManager.Instance.ChestRoot, false);
            CachedTransform.localPosition = pos;
            if (anim != null)
                anim.Play("close");
        }

        public void OnClick()
        {
            Syvelio.Scene.HomeSceneManager.Instance.OnChestClick(ID);
        }

        public void OpenChest()
        {
            if (anim != null)
                anim.Play("open");
            // Invoke finds the method by its name string, so renaming OpenFinish stops this
            // callback.
            Invoke("OpenFinish", 1f);
        }

        private void OpenFinish()
        {
            ChestManager.Instance.RemoveChest(ID);
        }

    }
}
