/*
 * Concrete game state machine that Root creates; it adds nothing to the StateMachine base.
 */
using UnityEngine;
using Syvelio.Common.StateMachine;
using Syvelio.GameState;

namespace Syvelio.GameState
{
    /// <summary>
    /// 游戏阶段控制器（游戏阶段机 状态机）
    /// </summary>
    class GameStateManager : StateMachine
    {
        public GameStateManager()
            : base()
        { 
        }
    }
}
