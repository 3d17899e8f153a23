/*
 * Outcome of fetching the server entry and the game and resource server lists, naming which fetch
 * or parse step failed.
 */
namespace Syvelio.Common
{
    /// <summary>
    /// 获取服务器入口信息(服务器列表)的结果
    /// </summary>
    public enum InitServerResult
    {
        Ok,
        Error,
        Error_Get_Server_Entry,
        Error_Parse_Server_Entry,
        Error_Get_Game_Server_List,
        Error_Parse_Game_Server_List,
        Error_Get_Res_Server_List,
        Error_Parse_Res_Server_List,
    }
}
