/*
 * Static entry points that pass calls through to the game's singleton managers, plus a few that do
 * their own work: wrapping a Lua byte buffer into a network message, drawing a QR code into a
 * texture and writing a PNG to disk before handing it to the native layer. They hold no state, and
 * each call reaches the current singleton instance.
 */
using Net;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using ZXing.Common;

namespace Syvelio.Common
{
    public class CSharpInterface
    {
        public static void ChangeState(GameState.GameStateEnum state)
        {
            Util.Logger.CLog("CSharpInterface.ChangeState", Util.Logger.Color.Red);
            // Logs in red, then forwards the state to the Root singleton.
            TSingletonMono<GameState.Root>.Instance.ChangeState(state);
        }

        public static void UpdateFortArea(int uid,
            UInt32 buildTimeStamp, int cellX,
            int cellY,
            int size, int allianceID)
        {
            TSingleton<World.AllianceFort.AllianceFortAreaManager>.Instance.UpdateFortArea(uid, buildTimeStamp, cellX, cellY, size, allianceID);
        }

        public static void RemoveFortArea(int uid)
        {
            TSingleton<World.AllianceFort.AllianceFortAreaManager>.Instance.RemoveFortArea(uid);
        }

        public static void UpdateUserAllianceID(int allianceID)
        {
            TSingleton<World.AllianceFort.AllianceFortAreaManager>.Instance.UpdateUserAllianceID(allianceID);
        }

        public static void SendFromLua(UInt16 commandID, LuaInterface.LuaByteBuffer buffer)
        {
            // The head carrying the command ID is written before the payload, so the buffer's
            // bytes follow it unchanged in the sent message.
            UMessage msg = new UMessage();
            msg.WriteHead(commandID);
            msg.WriteBytes(buffer.buffer);
            TSingletonMono<Network.NetManager>.Instance.Send(msg);
        }

        public static void RegisterPlayer(string name, byte sex, uint pro)
        {
            TSingleton<Game.GatewayManager>.Instance.SendRegisterPlayer(name, sex, pro);
        }

        public static void SwitchAccount()
        {
            TSingleton<Game.PlatformManager>.Instance.SwitchAccount();
        }

        public static void Relogin(string account, string password)
        {
            // Runs the gateway's relogin coroutine on the Root object with the SwitchAccount clear
            // action.
            TSingletonMono<GameState.Root>.Instance.StartCoroutine(TSingleton<Game.GatewayManager>.Instance.Relogin(
                GameState.ManagerClearState.ManagerClearAction.SwitchAccount
            ));
        }

        public static void GetBoardNotice()
        {
            TSingletonMono<GameState.Root>.Instance.StartCoroutineJob(TSingleton<ServerEntryManager>.Instance.GetBoardNotice());
        }

        public static void ReqPay(string productID, string productName, int amount, string moneyName, string extra)
        {
            TSingleton<Game.PlatformManager>.Instance.ReqPay(productID, productName, amount, moneyName, extra);
        }

        /// <summary>
        /// Renders the text as a width x height QR code, writes it into encoded (or into a new
        /// texture of that size) and shows it on img. To reuse the returned texture, pass it back
        /// in with the same size, because SetPixels32 needs one colour per pixel.
        /// </summary>
        public static Texture2D CreateQRCode(string textForEncoding, RawImage img, Texture2D encoded = null, int width = 256, int height = 256)
        {
            ZXing.BarcodeWriter writer = new ZXing.BarcodeWriter
            {
                Format = ZXing.BarcodeFormat.QR_CODE,
                Options = new ZXing.QrCode.QrCodeEncodingOptions
                {
                    Width = width,
                    Height = height
                }
            };

            var color32 = writer.Write(textForEncoding);

            if (encoded == null)
            {
                encoded = new Texture2D(width, height);
            }
            encoded.SetPixels32(color32);
            // Apply uploads the changed pixels to the GPU; without it the image would not show the
            // new code.
            encoded.Apply();

            img.texture = encoded;
            return encoded;
        }

        public static string SaveToPhotosAlbum(Texture2D image, string folderName)
        {
            // An empty folder name returns null without writing anything.
            if (string.IsNullOrEmpty(folderName))
            {
                return null;
            }

            byte[] bytes = image.EncodeToPNG();

            string filename = string.Empty;
            DateTime dateTime = DateTime.Now;
            // Fields are not zero-padded: day 3 at 14:05:09 gives image31459.png, and a second
            // save within the same second overwrites the first file.
            string name = string.Format("image{0}{1}{2}{3}.png", dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second);
            string path = Path.Combine(UnityEngine.Application.persistentDataPath, folderName);
            filename = Path.Combine(path, name);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            File.WriteAllBytes(filename, bytes);

            // The native layer gets the full path of the written file, and the same path is
            // returned.
            TSingletonMono<Native.NativeExt>.Instance.NativeInstance.SaveToPhotosAlbum(filename);

            return filename;
        }

        public static void CopyTextToClipboard(string content)
        {
            TSingletonMono<Native.NativeExt>.Instance.NativeInstance.CopyTextToClipboard(content);
        }

        public static string GetGameServerId()
        {
            return GameParam.Instance.ServerID;
        }

        public static void CreateAtlantisWorld(LuaInterface.LuaTable cfg)
        {
            TSingleton<World.Atlantis.AtlantisManager>.Instance.CreateAtlantisWorld(cfg);
        }

        public static GameObject loadGameObject(string assetPath)
        {
            return ResourceManager.Instance.loadGameObject(assetPath);
        }

        public static LuaInterface.LuaByteBuffer ReadLuaBufferFile(string fileName)
        {
            return ResourceManager.ReadLuaBufferFile(fileName);
        }

        public static void EnableScreenAlert(bool enable)
        {
            TSingletonMono<uGUI_Init>.Instance.EnableScreenAlert(enable);
        }

        /// <summary>
        /// 获取渲染质量
        /// </summary>
        /// <returns>enum Quality {Lightweight, Normal, Fine}</returns>
        public static int GetQualityLevel()
        {
            return (int)TSingleton<Util.QualityManager>.Instance.QualityLevel;
        }

        /// <summary>
        /// 设置渲染质量
        /// </summary>
        /// <param name="level">enum Quality {Lightweight, Normal, Fine}</param>
        public static void SetQualityLevel(int level)
        {
            // The int is cast with no range check, so a value outside the enum reaches
            // SetQualityLevel as it is.
            Util.QualityManager.Quality qualityLevel = (Util.QualityManager.Quality)level;
            TSingleton<Util.QualityManager>.Instance.SetQualityLevel(qualityLevel);
        }
    }
}
