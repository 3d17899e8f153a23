/*
 * Terminal state reached from the quit cleanup path; OnEnter only calls Clear.
 */
using Syvelio.Common.StateMachine;
namespace Syvelio.GameState
{
    //退出游戏状态
    class QuitGameState : State
    {
        public QuitGameState()
            : base()
        { 
        }

        protected override void OnEnter()
        {
            Clear();
        }

        private void Clear()
        { 
            
        }
    }

}
