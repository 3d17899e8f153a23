/*
 * Fetches the server entry list over HTTP, feeds the response to GameParam, and builds local lists
 * of game gate servers and resource servers. InitServer must finish with Ok before the other
 * members are used, because the Available lists stay null until then. SelectGameServer then picks
 * a gate by hashing the player's openID over the sorted gate list, and RandomResServer picks a
 * resource server at random. GetBoardNotice is a separate coroutine that downloads the notice JSON
 * and hands it to Lua. It decides, through a version string kept in PlayerPrefs, whether the
 * notice window is shown or its data only stored.
 */
using Syvelio.Common;
using Syvelio.Game;
using Syvelio.Native;
using Syvelio.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 与服务器通信[获取服务器信息，服务列表]
/// </summary>
public class ServerEntryManager : TSingleton<ServerEntryManager>
{
    /// <summary>
    /// Sorted by serverID so the openID hash maps to the same server whatever order GameParam lists
    /// them in.
    /// </summary>
    public List<GameServer> AvailableGameServerList { get; private set; }

    public List<ResServer> AvailableResServerList { get; private set; }

    public GameServer SelectedGameServer { get; private set; }

    public ResServer SelectedResServer { get; private set; }

    // Step 1 读取GameParam  Step 2 实验List
    public IEnumerator InitServer(Action<InitServerResult> callBack)
    {
        // Clears earlier selections, so a failed retry leaves nothing selected from a previous
        // run.
        Reset();
        string reqUrl = GetReqServerListUrl();
        WWW serverEntryReq = new WWW(reqUrl);
        yield return serverEntryReq;
        // A network error or an empty body is reported as Error_Get_Server_Entry, and GameParam is
        // left unparsed.
        if (!string.IsNullOrEmpty(serverEntryReq.error) || string.IsNullOrEmpty(serverEntryReq.text))
        {
            serverEntryReq.Dispose();
            callBack.Invoke(InitServerResult.Error_Get_Server_Entry);
            yield break;
        }
        Debug.Log("ServerEntry " + serverEntryReq.text);
        // GameParam owns the parsed entry data, and any non-Ok result from it is passed straight
        // to the caller.
        InitServerResult result = GameParam.Instance.ParseFromJsonString(serverEntryReq.text);
        serverEntryReq.Dispose();
        if (result != InitServerResult.Ok)
        {
            callBack.Invoke(result);
            yield break;
        }

        // The order matters: the lists are filled from GameParam, and only after that is a
        // resource server chosen from them.
        ResetAvailableGameServerGate();
        ResetAvailableResServer();
        RandomResServer();
        callBack.Invoke(InitServerResult.Ok);
        yield return null;
    }

    /// <summary>
    ///   根据openid 哈希的值选择server
    /// </summary>
    /// <param name="openID"></param>
    public void SelectGameServer(string openID)
    {
        List<GameServer> availableServerList = AvailableGameServerList;
        if (availableServerList == null || availableServerList.Count == 0)
        {
            SelectedGameServer = null;
            return;
        }

        // Sums the character codes as a simple hash. For "ab" the sum is 97 + 98 = 195, and with 4
        // servers 195 % 4 gives index 3. An empty openID gives index 0.
        uint counter = 0;
        foreach (char c in openID)
        {
            counter += c;
        }
        int index = (int)(counter % availableServerList.Count);
        SelectedGameServer = availableServerList[index];
        Debug.Log("SelectGameServer " + openID + " counter " + counter + " count " + availableServerList.Count + " index " + index + " port " + SelectedGameServer.port);
    }

    public void RandomResServer()
    {
        // Needs ResetAvailableResServer to have run first, because before that the list is null.
        if (AvailableResServerList.Count == 0)
        {
            SelectedResServer = null;
            return;
        }

        int index = UnityEngine.Random.Range(0, AvailableResServerList.Count);
        SelectedResServer = AvailableResServerList[index];
    }

    public void ResetAvailableGameServerGate()
    {
        // A new list copy, so sorting and clearing it never touch GameParam's own list.
        AvailableGameServerList = new List<GameServer>();
        List<GameServer> gameServerList = GameParam.Instance.GateServerList;
        foreach(GameServer server in gameServerList)
        {
            AvailableGameServerList.Add(server);
        }
        // Sorts in ascending serverID order.
        AvailableGameServerList.Sort(new GameServerGateComp());
    }

    public void ResetAvailableResServer()
    {
        AvailableResServerList = new List<ResServer>();
        List<ResServer> resServerList = GameParam.Instance.ResServerList;
        foreach (ResServer server in resServerList)
        {
            AvailableResServerList.Add(server);
        }
    }

    /// <summary>
    /// Yields once and does nothing with its arguments.
    /// </summary>
    public IEnumerator TryAccessGameParam(string gameParamUrl, Action<InitServerResult> callBack)
    {
        yield return null;
    }

    public void Reset()
    {
        SelectedGameServer = null;
        SelectedResServer = null;

        // The lists are null until the first successful InitServer, hence the checks.
        if (AvailableGameServerList != null)
            AvailableGameServerList.Clear();

        if (AvailableResServerList != null)
            AvailableResServerList.Clear();
    }
    public IEnumerator GetBoardNotice()
    {
        // Adding the time since startup as a query string makes each request URL different, so a
        // cached copy of the notice is not reused.
        string url = GameParam.Instance.NoticeUrl + "?" + Time.realtimeSinceStartup;
        WWW www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(www.text))
        {
            www.Dispose();
            Debug.Log("下载 公告文件不成功");
            yield break;
        }
        object jsonObj = MiniJSON.Json.Deserialize(www.text);
        www.Dispose();

        try
        {
            // If the JSON is not an object, info becomes null. Any exception while reading fields
            // or comparing versions ends in the catch below, which calls the Lua error callback.
            Dictionary<string, object> info = jsonObj as Dictionary<string, object>;
            string version = CommonUtil.GetStringValue(info, "version", string.Empty);
            string title = CommonUtil.GetStringValue(info, "title", string.Empty);
            string content = CommonUtil.GetStringValue(info, "content", string.Empty);
            string datestr = CommonUtil.GetStringValue(info, "data", string.Empty);
            string localVersion = PlayerPrefs.GetString("BroadNoticeKey", string.Empty);

            // On a first run no version is stored, so it saves the version and always shows the
            // window.
            if (localVersion == string.Empty)
            {
                PlayerPrefs.SetString("BroadNoticeKey", version);
                LuaManager.getInstance().CallFunction("PlayerManager.ShowBroadNoticeWindow", version, title, content, datestr);
            }
            else
            {
                // The window is shown again only when the stored version is lower than the
                // downloaded one. Otherwise Lua just receives the data without a popup.
                Syvelio.Util.Version.VersionState comparison = VersionManager.CompareVersion(localVersion, version);
                if (comparison == Syvelio.Util.Version.VersionState.Lower)
                {
                    PlayerPrefs.SetString("BroadNoticeKey", version);
                    LuaManager.getInstance().CallFunction("PlayerManager.ShowBroadNoticeWindow", version, title, content, datestr);
                }
                else
                {
                    LuaManager.getInstance().CallFunction("PlayerManager.SetBroadNoticeData", version, title, content, datestr);
                }
            }

        }
        catch
        {
            LuaManager.getInstance().CallFunction("PlayerManager.BroadErrorCallBack");
        }
    }

    private string GetReqServerListUrl()
    {
        string serverEntryUrl = Globals.ServerEntryUrl;
        // Asks for the full list unless GameParam already has a ServerID, in which case it asks
        // for that server's status.
        string reqType = ServerEntryManager.RequestType.All;
        string serverId = string.Empty;
        if (!string.IsNullOrEmpty(GameParam.Instance.ServerID))
        {
            reqType = ServerEntryManager.RequestType.EntryStatus;     // 这时取服务器状态信息
            serverId = GameParam.Instance.ServerID;
        }
        string deviceId = NativeExt.Instance.NativeInstance.DeviceUUID;
        string channelId = PlatformManager.Instance.ChannelID.ToString();
        string channelName = "none";
        string osName = CommonUtil.GetPlatformName().ToLower();
        int osId = (int)Application.platform;   // 平台 ID
        string mode = "release";
        Dictionary<string,string> nameValues = new Dictionary<string, string>
        {
            {"reqtype", reqType},
            {"deviceid", deviceId},
            {"channelid", channelId},
            {"channelname",channelName},
            {"osname", osName},
            {"osid", osId.ToString()},
            {"mode", mode},
            {"serverid", serverId},
        };

        List<string> keyValues = new List<string>();
        foreach (KeyValuePair<string, string> nameValue in nameValues)
        {
            // Empty values are left out. For example, serverid is dropped when no ServerID is
            // known, giving URLs like base?reqtype=1&deviceid=...&mode=release.
            if (!string.IsNullOrEmpty(nameValue.Value))
            {
                // Values are URL-escaped, but keys are used as written.
                keyValues.Add(string.Format("{0}={1}", nameValue.Key, WWW.EscapeURL(nameValue.Value)));
            }
        }
        string reqData = string.Join("&", keyValues.ToArray());
        string reqUrl = string.Format("{0}?{1}", serverEntryUrl, reqData);
        Debug.Log("GetReqServerListUrl " + reqUrl);
        return reqUrl;
    }

    private class GameServerGateComp : IComparer<GameServer>
    {
        public int Compare(GameServer x, GameServer y)
        {
            // A negative result when x has the smaller serverID gives ascending order.
            return x.serverID - y.serverID;
        }
    }

    public struct RequestType
    {
        /// <summary>
        /// The string codes sent as the reqtype query parameter.
        /// </summary>
        public const string All = "1";
        public const string EntryStatus = "2";
    }
}
