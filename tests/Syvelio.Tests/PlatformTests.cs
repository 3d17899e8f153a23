/*
 * Checks platform-facing features through the Lua interface in the engine host: the push client id
 * at boot, local save data, a quality level that persists, QR codes, saving images to the album,
 * the clipboard, voice upload callbacks and a lock-free queue. Most tests call a CSharpInterface
 * function from a Lua chunk and then inspect the C# side or the returned values. The constructor
 * resets the quality and Lua singletons and empties the push client id before every test.
 */
using System;
using System.IO;
using System.Linq;
using GeTui;
using Syvelio.Common;
using Syvelio.GameState;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Syvelio.Tests
{
    [Collection("Engine")]
    public class PlatformTests
    {
        public PlatformTests()
        {
            GameHost.Start();
            TSingleton<Util.QualityManager>.TryResetInstance();
            TSingleton<LuaManager>.TryResetInstance();
            // The id is emptied so the boot test proves it was filled during this run.
            PushManager.clientID = string.Empty;
        }

        [Fact]
        public void Boot_LuaReadsThePushClientIdThatArrivedDuringPluginInit()
        {
            // The boot object starts Root; its first state (PluginInit) starts the push SDK, whose native side answers
            // with the client id; BasicManagerInit then starts Lua.
            new GameObject("AssetBundleLoader").AddComponent<Syvelio.Res.AssetBundleLoader>();
            // The boolean result is asserted, so a boot that never brings Lua up within the limit
            // of 120 fails here.
            Assert.True(EngineHost.RunUntil(() => LuaManager.getInstance().IsInited, 120));

            // platformID comes back as 0.0 because Lua numbers are doubles.
            Assert.Equal(new object[] { GeTuiPlatform.ClientID, 0.0 }, GameHost.Lua("return Syvelio.PushManager.clientID, Syvelio.PushManager.platformID"));
        }

        [Fact]
        public void LocalSave_LuaSavesReadsBackAndRemoves()
        {
            // One chunk saves, writes to local storage, reads back, removes and reads again. The
            // enum goes in as an int vararg, and the final nil arrives as null.
            object[] r = GameHost.Lua(@"local save, opt = Syvelio.Common.LocalSystemSaveData.Instance, ...
                save:SavaData(opt, 'username', 'captain'); save:SavaFileToLocal(opt)
                local saved = save:GetData(opt, 'username')
                return saved, save:RemoveData(opt, 'username'), save:GetData(opt, 'username')", (int)SavaOptType.PlayerPrefs);

            Assert.Equal(new object[] { "captain", true, null }, r);
        }

        [Fact]
        public void Quality_LevelSetFromLuaIsRestoredOnNextStart()
        {
            // A dpi of 400 on a 1920x1080 full screen is the setup that InitQuality must map to
            // Middle.
            Screen.dpi = 400;
            Screen.SetResolution(1920, 1080, true);
            TSingleton<Util.QualityManager>.Instance.InitQuality();
            Assert.Equal(Util.QualityManager.Quality.Middle, TSingleton<Util.QualityManager>.Instance.QualityLevel);

            object[] level = GameHost.Lua("Syvelio.Common.CSharpInterface.SetQualityLevel(...); return Syvelio.Common.CSharpInterface.GetQualityLevel()", (int)Util.QualityManager.Quality.Low);
            Assert.Equal((double)Util.QualityManager.Quality.Low, level[0]);
            Assert.Equal(1200, Screen.width); // 1920 * 250 / 400

            // Resetting the singleton and initialising again acts as the next start. The level
            // must now come from what SetQualityLevel stored, not from the screen.
            TSingleton<Util.QualityManager>.TryResetInstance();
            TSingleton<Util.QualityManager>.Instance.InitQuality();
            Assert.Equal(Util.QualityManager.Quality.Low, TSingleton<Util.QualityManager>.Instance.QualityLevel);
        }

        [Fact]
        public void QRCode_TexturePixelsDecodeBackToTheText()
        {
            var img = new GameObject("qr").AddComponent<RawImage>();

            // The RawImage goes in as the vararg. CreateQRCode returns the texture and also
            // assigns it to the image.
            var tex = (Texture2D)GameHost.Lua("return Syvelio.Common.CSharpInterface.CreateQRCode('https://127.0.0.1/invite?id=42', ...)", img)[0];

            Assert.Same(tex, img.texture);
            Color32[] px = tex.GetPixels32();
            var rgba = new byte[px.Length * 4];
            for (int y = 0; y < tex.height; y++) // texture rows are bottom first; the image is read top first
                for (int x = 0; x < tex.width; x++)
                {
                    // For y = 0 the source row is height - 1. With a height of 21, for example,
                    // output row 0 reads from pixel index 20 * width.
                    Color32 c = px[(tex.height - 1 - y) * tex.width + x];
                    // Each pixel takes four bytes in the order R, G, B, A, which matches the
                    // RGBA32 format given to ZXing below.
                    int o = (y * tex.width + x) * 4;
                    rgba[o] = c.r; rgba[o + 1] = c.g; rgba[o + 2] = c.b; rgba[o + 3] = c.a;
                }
            var source = new ZXing.RGBLuminanceSource(rgba, tex.width, tex.height, ZXing.RGBLuminanceSource.BitmapFormat.RGBA32);
            var result = new ZXing.BarcodeReaderGeneric().Decode(source);
            Assert.Equal("https://127.0.0.1/invite?id=42", result.Text);
        }

        [Fact]
        public void Album_ImageIsWrittenUnderTheSandboxAndHandedToTheAlbum()
        {
            var tex = new Texture2D(4, 4);

            // The same function is called once with the folder 'shots' and once with an empty
            // folder, and the second call gives nil.
            object[] files = GameHost.Lua("local save = Syvelio.Common.CSharpInterface.SaveToPhotosAlbum; return save(..., 'shots'), save(..., '')", tex);
            string file = (string)files[0];

            Assert.StartsWith(Path.Combine(Application.persistentDataPath, "shots"), file);
            // These four bytes open the PNG file signature, which shows the texture was written as
            // PNG.
            Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, File.ReadAllBytes(file).Take(4).ToArray());
            Assert.Contains(file, NativeExtPlatform.AlbumFiles);
            Assert.Null(files[1]);
        }

        [Fact]
        public void Clipboard_TextCopiedFromLuaIsPastedByTheClipboardService()
        {
            string pasted = null;
            // Root is disabled so that it does not advance its own states during the frames below.
            TSingletonMono<Root>.Instance.enabled = false;
            GameHost.Lua("Syvelio.Common.CSharpInterface.CopyTextToClipboard('invite code 42')");
            // Run hands the service to the callback once it is ready, which can be on a later
            // frame, so the test waits with RunUntil.
            ServiceFactory.Instance.Run("com.norravel.ggservice.clipboard", s => pasted = ((TORVITRO.Service.IClipboard)s).Paste());

            Assert.True(EngineHost.RunUntil(() => pasted != null));
            Assert.Equal("invite code 42", pasted);
        }

        [Fact]
        public void Voice_UploadResultReachesLua()
        {
            GameHost.Lua("ChatManager.OnRecordCompleteWhithOutConvertToWords = function(file, url) voiceRecord = file .. ' ' .. url end");
            // The voice SDK holds the game's listener as its IUploaderListener.
            var listener = (GCloudSDK.IUploaderListener)Activator.CreateInstance(
                typeof(LuaManager).Assembly.GetType("VoiceUploadListener"), true);

            // The success call forwards the file and the url to the ChatManager function in Lua,
            // which joins them with a space.
            listener.onUploadSuccess("voice1.amr", "http://127.0.0.1/voice/1");

            Assert.Equal("voice1.amr http://127.0.0.1/voice/1", GameHost.Lua("return voiceRecord")[0]);
        }

        [Fact]
        public void LockFreeQueue_HandsItemsOutInOrderAcrossTheWrap()
        {
            // Built with 2, the queue gets 3 only after one dequeue, so the order must hold while
            // positions wrap around.
            var queue = new LockFreeQueue<int>(2);
            queue.Enqueue(1);
            queue.Enqueue(2);
            Assert.Equal(1, queue.Dequeue());
            queue.Enqueue(3);

            Assert.Equal(2, queue.Dequeue());
            Assert.Equal(3, queue.Dequeue());
            // Dequeuing from an empty queue gives default(int), which is 0, and does not throw.
            Assert.Equal(0, queue.Dequeue());
        }
    }
}
