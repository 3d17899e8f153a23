/*
 * State that moves to PreloadResourceState when the server status is 1. Otherwise it shows a
 * warning box with text from Lua and stays in place.
 */
using Syvelio.Common.StateMachine;
using UnityEngine;
using Syvelio.Common;

namespace Syvelio.GameState
{
	class CheckServerStatusState : State
	{
		protected override void OnEnter()
		{
			int serverStatusValue = TSingleton<GameParam>.Instance.ServerStatus;
			if (serverStatusValue == 1)// Normal
			{
				Controller.ChangeState<PreloadResourceState>(false);
			}
			else
			{
				string statusText = string.Empty;
				object[] ret = LuaManager.getInstance().CallFunction("AccountManager.GetServerStatusText", serverStatusValue);
				if (ret != null && ret.Length > 0)
				{
					// If Lua returns nothing, the warning box shows an empty string.
					statusText = ret[0].ToString();
				}
				WarningBox.create(statusText, null);
			}
		}
	}
}
