/*
 * A global overlay that hides itself on Awake. Show(bool) sets visibility at once and cancels any
 * pending timer. Show(bool, seconds) sets it and arms a real-time timer, and when the timer runs
 * out Update flips the active state once.
 */
using UnityEngine;
using Syvelio.Common;

namespace Syvelio.UI.UILoading{
    public class UIInterrim : CachedMono
    {
        public static UIInterrim Instance { get; private set; }
        void Awake(){
            // Instance always refers to the most recently awakened copy.
            Instance = this;
            Show(false);
        }
        public void Show(bool show){
            this.CachedGameObject.SetActive(show);
            Reset();
        }
        /// <summary>
        /// Unity does not call Update on an inactive object, so after Show(false, seconds) the flip
        /// waits until something reactivates it.
        /// </summary>
        public void Show(bool show , float seconds){
            this.CachedGameObject.SetActive(show);
            lastActionStamp = Time.realtimeSinceStartup;
            timerSeconds = seconds;
            delayAction = true;
        }

        bool delayAction;
        float timerSeconds;
        float lastActionStamp;
        void Update(){
            if(!delayAction)
                return;
            var curStamp = Time.realtimeSinceStartup;
            var curDelta = curStamp - lastActionStamp;
            if(curDelta > timerSeconds){    //times up
                Reset();
                this.CachedGameObject.SetActive(!this.CachedGameObject.activeInHierarchy);  //toggle the show / hide state
            }
        }
        void Reset(){
            timerSeconds = 0;
            lastActionStamp = 0;
            delayAction = false;
        }
    }
}
