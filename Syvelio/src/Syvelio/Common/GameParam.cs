/*
 * Turns the server entry JSON into the server ID, notice URL, status, remote version and the gate,
 * resource and FL server entries, and persists part of this to PlayerPrefs. ParseFromJsonString
 * reads the error and response type. ProcessResponse then picks what to update by that type and
 * calls the list and server parsers, and a full response ends in Save. Save and Load store JSON
 * through a storage model whose lists are the same instances the singleton exposes; server status
 * and remote version are kept only in memory.
 */
using Syvelio.Util;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Syvelio.Common
{
    [Serializable]
    public class ResServer
    {
        public string rootUrl;
    }

    [Serializable]
    public class GameServer
    {
        public string name;
        public int serverID;
        public string ip;
        public int port;
    }

    /// <summary>
    /// Field names become the JSON keys in PlayerPrefs, so renaming one drops that value from data
    /// saved earlier.
    /// </summary>
    [Serializable]
    public class GameParamStorageModel
    {
        public List<GameServer> gateServerList = new List<GameServer>();
        public List<ResServer> resServerList = new List<ResServer>();
        public GameServer flServer = new GameServer();

        public string serverID = string.Empty;
        public string zoneID = string.Empty;
        public string noticeUrl = string.Empty;
    }

    public class GameParam : TSingleton<GameParam>
    {
        private GameParamStorageModel storageModel = null;

        private List<GameServer> gateServerList = new List<GameServer>();
        public List<GameServer> GateServerList { get { return gateServerList; } }

        private List<ResServer> resServerList = new List<ResServer>();
        public List<ResServer> ResServerList { get { return resServerList; } }

        public GameServer FLServer
        {
            get;
            private set;
        }

        /// <summary>
        /// The setter is public, so other code may change the ID; the new value is stored at the
        /// next Save.
        /// </summary>
        public string ServerID
        {
            get;
            set;
        }

        public string ZoneID
        {
            get;
            private set;
        }

        public Syvelio.Util.Version RemoteVersion
        {
            get;
            private set;
        }

        public int ServerStatus
        {
            get;
            private set;
        }

        public string NoticeUrl
        {
            get;
            private set;
        }

        public InitServerResult ParseFromJsonString(string jsonString)
        {
            // 空字符串，解析服务器没开就出现这种情况
            if (string.IsNullOrEmpty(jsonString))
            {
                // An empty reply returns its own error code and leaves all stored values as they
                // were.
                return InitServerResult.Error_Get_Server_Entry;
            }

            InitServerResult ret = InitServerResult.Ok;
            object root = MiniJSON.Json.Deserialize(jsonString);
            try
            {
                // 对于数组，Deserialize返回值是一个List，类型为List<object> 而不是object[]数组
                //（因为Userinfo和CRMessage不限制长度，所以用List，不考虑效率的话对于固定长度的数组情况List使用起来更灵活）。
                //对于dictionary则返回Dictionary<string,object>对象
                Dictionary<string, object> data = root as Dictionary<string, object>;
                // Any non-empty errmsg ends parsing before resp_type is read.
                string errorMessage = CommonUtil.GetStringValue(data, "errmsg", string.Empty);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    return InitServerResult.Error;
                }
                // A missing resp_type reads as 0; a non-numeric value throws FormatException,
                // which the catch below turns into Error.
                int type = int.Parse(CommonUtil.GetStringValue(data, "resp_type", "0"));

                ResponseType responseType = (ResponseType)type;
                // Exceptions from ProcessResponse, such as one from a missing state field, also
                // land in the catch, but fields set before the throw keep their new values.
                ret = ProcessResponse(responseType, data);
            }
            catch (Exception e)
            {
                Debug.Log("ServerEntry Parse Exception: " + e.ToString());
                return InitServerResult.Error;
            }
            return ret;
        }

        private bool ParseGameServerGateList(List<object> gateList)
        {
            try
            {
                // The list is emptied first. On failure it keeps only the entries added before the
                // exception, and a gate_list that is not an array leaves it empty.
                GateServerList.Clear();
                foreach (object gate in gateList)
                {
                    Dictionary<string, object> gateData = gate as Dictionary<string, object>;
                    // Entries that are not JSON objects give null here and are skipped.
                    GameServer gateServer = ParseServer(gateData);
                    if (gateServer != null)
                    {
                        GateServerList.Add(gateServer);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.Log("ParseGameServerList Exception: " + e.ToString());
                return false;
            }
            return true;
        }

        private bool ParseResServerList(List<object> resServerList)
        {
            try
            {
                ResServerList.Clear();
                foreach (object resServer in resServerList)
                {
                    Dictionary<string, object> resServerData = resServer as Dictionary<string, object>;
                    // Every entry adds one server, with an empty rootUrl when root_url is missing.
                    ResServer server = new ResServer();

                    server.rootUrl = CommonUtil.GetStringValue(resServerData, "root_url", string.Empty);

                    ResServerList.Add(server);
                }
            }
            catch (Exception e)
            {
                Debug.Log("ParseResServerList Exception: " + e.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// All and ForceRefresh update everything and save; EntryStatus only refreshes the ID,
        /// status and version without saving; any other type returns Error.
        /// </summary>
        private InitServerResult ProcessResponse(ResponseType responseType, Dictionary<string, object> data)
        {
            InitServerResult result = InitServerResult.Ok;
            switch (responseType)
            {
                case ResponseType.All:
                case ResponseType.ForceRefresh:
                    {
                        ServerID = CommonUtil.GetStringValue(data, "server_id", string.Empty);
                        NoticeUrl = CommonUtil.GetStringValue(data, "broad_notice_url", string.Empty);
                        string serverStatus = CommonUtil.GetStringValue(data, "state", string.Empty);
                        // A missing or non-numeric state throws here, after ServerID and NoticeUrl
                        // are already set.
                        ServerStatus = int.Parse(serverStatus);
                        string remoteVersion = CommonUtil.GetStringValue(data, "version", string.Empty);
                        RemoteVersion = new Syvelio.Util.Version(remoteVersion);

                        if (data.ContainsKey("gate_list"))
                        {
                            List<object> gateList = data["gate_list"] as List<object>;
                            if (!ParseGameServerGateList(gateList))
                            {
                                result = InitServerResult.Error_Parse_Game_Server_List;
                                // Breaking here leaves the switch, so a failed list skips the
                                // later lists and Save, while the fields above keep their new
                                // values.
                                break;
                            }
                        }

                        if (data.ContainsKey("res_list"))
                        {
                            List<object> resList = data["res_list"] as List<object>;
                            if (!ParseResServerList(resList))
                            {
                                result = InitServerResult.Error_Parse_Res_Server_List;
                                break;
                            }
                        }
                        if (data.ContainsKey("flserver"))
                        {
                            Dictionary<string, object> flData = data["flserver"] as Dictionary<string, object>;
                            GameServer server = ParseServer(flData);
                            // A flserver value that is not an object yields null and fails the
                            // whole response, without saving.
                            if (server == null)
                            {
                                result = InitServerResult.Error;
                                break;
                            }
                            FLServer = server;
                        }
                        // Reached only when every list that is present has parsed; absent keys
                        // keep their previous lists.
                        Save();
                    }
                    break;

                case ResponseType.EntryStatus:
                    {
                        ServerID = CommonUtil.GetStringValue(data, "server_id", string.Empty);
                        string serverStatus = CommonUtil.GetStringValue(data, "state", string.Empty);
                        ServerStatus = int.Parse(serverStatus);

                        string remoteVersion = CommonUtil.GetStringValue(data, "version", string.Empty);
                        RemoteVersion = new Syvelio.Util.Version(remoteVersion);
                    }
                    break;

                default:
                    {
                        result = InitServerResult.Error;
                        break;
                    }
            }
            return result;
        }

        /// <summary>
        /// A missing serverid or port gives 0; a non-numeric one throws FormatException to the
        /// caller's catch.
        /// </summary>
        private GameServer ParseServer(Dictionary<string, object> serverData)
        {
            if (serverData == null)
            {
                return null;
            }
            GameServer server = new GameServer
            {
                name = CommonUtil.GetStringValue(serverData, "name", string.Empty),
                serverID = int.Parse(CommonUtil.GetStringValue(serverData, "serverid", "0")),
                ip = CommonUtil.GetStringValue(serverData, "ip", string.Empty),
                port = int.Parse(CommonUtil.GetStringValue(serverData, "port", "0"))
            };
            return server;
        }

        public void Load()
        {
            // With nothing stored, the current values stay as they are.
            string json = PlayerPrefs.GetString("GAME_PARAM_CONTENT", string.Empty);
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            storageModel = JsonUtility.FromJson<GameParamStorageModel>(json);
            if (storageModel != null)
            {
                ServerID = storageModel.serverID;
                ZoneID = storageModel.zoneID;
                NoticeUrl = storageModel.noticeUrl;
                if (storageModel.resServerList != null)
                {
                    // Load swaps in new list instances, so code holding a list taken earlier from
                    // GateServerList or ResServerList keeps the old one.
                    resServerList = storageModel.resServerList;
                }
                if (storageModel.gateServerList != null)
                {
                    gateServerList = storageModel.gateServerList;
                }
                if (storageModel.flServer != null)
                {
                    FLServer = storageModel.flServer;
                }
            }
        }

        public void Save()
        {
            if (storageModel == null)
            {
                storageModel = new GameParamStorageModel();
            }
            storageModel.serverID = ServerID;
            storageModel.zoneID = ZoneID;
            storageModel.noticeUrl = NoticeUrl;

            // The model shares the live list instances rather than copying them.
            storageModel.resServerList = resServerList;
            storageModel.gateServerList = gateServerList;
            storageModel.flServer = FLServer;

            string json = JsonUtility.ToJson(storageModel);

            PlayerPrefs.SetString("GAME_PARAM_CONTENT", json);
            // PlayerPrefs.Save writes to disk now instead of waiting for the application to quit.
            PlayerPrefs.Save();
        }
    }
}
