/*
 * Keeps the login server selection in a lazily created singleton whose index is loaded from the
 * "SERVER" player preference and saved by Flush. UpdateServerEntryList rebuilds the list
 * LoginController shows. The address, port and entry getters read ServerEntryManager's selected
 * server rather than that index.
 */
using System.Collections.Generic;
using Syvelio.Common;
using System;
using Syvelio.Game;
using UnityEngine;

public class LoginModule
{
	public bool isRegister;


    private static LoginModule instance = null;
	

    public bool isLogin =true;
    public int selectedServer;

    public List<GameServer> serverEntryList;


    /// <summary>
    /// Reads the index saved by Flush, or 0 when none is stored.
    /// </summary>
    public LoginModule()
    {
        this.selectedServer = PlayerPrefs.GetInt("SERVER",0);



    }
    public static LoginModule Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LoginModule();
            }
            return instance;

        }
    }



	public void UpdateServerEntryList ()
	{

        List<GameServer> serverList = TSingleton<GameParam>.Instance.GateServerList;
		// Copies each gate server into a new object, so edits here leave GameParam's entries
		// untouched. Only these four fields carry over.
		this.serverEntryList = new List<GameServer> ();
		for (Int32 i = 0; i < serverList.Count; i++) {
			GameServer server = serverList [i];
		    this.serverEntryList.Add(new GameServer()
		    {
		        serverID = server.serverID,
		        name = server.name,
		        ip = server.ip,
		        port = server.port
		    });
		}
	}



    public void Flush()
    {

        PlayerPrefs.SetInt("SERVER", this.selectedServer);
    }

    public string GetServerAddress()
    {
        // With no selected server, a fixed address is returned; GetServerPort likewise returns a
        // fixed port.
        if (Syvelio.Common.TSingleton<ServerEntryManager>.Instance.SelectedGameServer == null)
        {
            //No Servers specified , then use the default value.
            return "203.0.113.10";
        }
        else
        {
            return Syvelio.Common.TSingleton<ServerEntryManager>.Instance.SelectedGameServer.ip;
        }
    }

	public Int32 GetServerPort ()
	{

		if (Syvelio.Common.TSingleton<ServerEntryManager>.Instance.SelectedGameServer == null) {
			//No Servers specified , then use the default value.
			return 9000;
		} else {
			return Syvelio.Common.TSingleton<ServerEntryManager>.Instance.SelectedGameServer.port;
		}

	}
    public GameServer GetSelectedEntry()
    {
        if (Syvelio.Common.TSingleton<ServerEntryManager>.Instance.SelectedGameServer == null)
        {
            return null;
        }
        else
        {
            return Syvelio.Common.TSingleton<ServerEntryManager>.Instance.SelectedGameServer;
        }
    }

    public void RandomGateway()
    {

        // Sums OpenID's UTF-16 code units and takes the remainder by the list size, so an OpenID
        // always maps to the same index. For example, "ab" gives 97 + 98 = 195, and with 4 servers
        // 195 % 4 = 3. The list must not be empty, because a remainder by zero throws.
        uint sum = 0;
        {
            string openId = TSingleton<Syvelio.Game.LoginModel>.Instance.OpenID;
            for (int i = 0; i < openId.Length; i++)
            {
                sum += openId[i];
            }
            LoginModule.Instance.selectedServer = (int)(sum % LoginModule.Instance.serverEntryList.Count);
        }

    }

}
