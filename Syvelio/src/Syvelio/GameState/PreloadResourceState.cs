/*
 * Loads static config, then builds the resource pool in a coroutine hosted on Root; the pool's
 * completion callback moves to ManagerInitState. This state is also entered after a language
 * switch clears the pool.
 */
using Syvelio.Common.StateMachine;
using Syvelio.Resource.Config;
using Syvelio.Resource;
using Syvelio.Common;

namespace Syvelio.GameState
{
    //预加载
    class PreloadResourceState : State
    {
        public PreloadResourceState()
            : base()
        { 

        }

        protected override void OnEnter()
        {
             TSingleton<StaticConfig>.Instance.LoadConfig();

            TSingletonMono<Root>.Instance.StartCoroutineJob(
                ResourcePoolManager.Instance.CreatePoolEx(FinishPreloadResourceCallBack));
        }

        private void FinishPreloadResourceCallBack()
        {
            Controller.ChangeState<ManagerInitState>();
        }
    }
}
