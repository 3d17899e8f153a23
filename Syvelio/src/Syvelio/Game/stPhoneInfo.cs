/*
 * Device details sent in gateway login and role creation messages.
 */
using Net;

namespace Syvelio.Game
{
    /// <summary>
    /// 手机信息, 在网关登录和创建角色的消息里写成 4 个定长字符串
    /// </summary>
    public class stPhoneInfo
    {
        /// <summary>
        /// 每个字段的宽度
        /// </summary>
        public const int FIELD_LENGTH = 64;

        public string phone_uuid;

        public string phone_model;

        public string os;

        public string device_uuid;

        /// <summary>
        /// Writes the four fields in a fixed order, each FIELD_LENGTH wide, so the reader finds
        /// them by position; changing the order changes the message.
        /// </summary>
        public void WriteCmd(UMessage message)
        {
            message.WriteString(phone_uuid, FIELD_LENGTH);
            message.WriteString(phone_model, FIELD_LENGTH);
            message.WriteString(os, FIELD_LENGTH);
            message.WriteString(device_uuid, FIELD_LENGTH);
        }
    }
}
