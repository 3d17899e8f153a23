/*
 * State that runs server-entry initialization as a coroutine on Root. On Ok it refreshes the
 * resource URL and server entry list before moving to CheckUpdateState.
 */
using UnityEngine;
using Syvelio.Common;
using Syvelio.Common.StateMachine;
using Syvelio.GameState;

namespace Syvelio.GameState
{
	class GameEntryInitState : State
	{
		protected override void OnEnter()
		{
			Root.Instance.StartCoroutineJob(ServerEntryManager.Instance.InitServer(InitServerCallBack));
		}

		void InitServerCallBack(InitServerResult result)
		{
			switch (result)
			{
				case InitServerResult.Ok:
					Debug.Log("Init Server Ok");
					ResourceManager.Instance.UpdateResUrl();
					LoginModule.Instance.UpdateServerEntryList();
					Controller.ChangeState<CheckUpdateState>();
					break;
				// Every error result only logs, and the state machine stays in this state with no
				// retry.
				case InitServerResult.Error:
				case InitServerResult.Error_Get_Server_Entry:
				case InitServerResult.Error_Parse_Server_Entry:
				case InitServerResult.Error_Get_Game_Server_List:
				case InitServerResult.Error_Parse_Game_Server_List:
				case InitServerResult.Error_Get_Res_Server_List:
				case InitServerResult.Error_Parse_Res_Server_List:
					Debug.Log("Init Server Error: " + result.ToString());
					break;
				default:
					break;
			}
		}
	}
}
