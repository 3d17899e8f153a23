/*
 * Main-world state: entering it asks the LoadScene singleton for the "worldTer" scene, and it has
 * no exit or update logic.
 */
using Syvelio.Common.StateMachine;
using Syvelio.Common;
using Syvelio.World;
using Syvelio.World.Island;
using Syvelio.World.March;
using Syvelio.Scene;
using Syvelio.Network;
using Syvelio.UI;

namespace Syvelio.GameState
{
    //游戏主世界
    class GameWorldState : State
    {
        public GameWorldState()
            : base()
        { 
        }

        protected override void OnEnter()
        {
            TSingletonMono<LoadScene>.Instance.LoadSceneSync("worldTer");
        }
    }

}
