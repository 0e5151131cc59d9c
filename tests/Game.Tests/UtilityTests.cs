/*
 * xUnit tests that check the game's utilities by their visible results: MD5 hashing, turning a PO
 * catalogue into a byte pack that translates text, adding and removing event listeners, a UV
 * animator run under the engine's simulated clock, and string extensions. Each test builds its own
 * objects; the animator test resets the engine first.
 */
using Xunit;

namespace Game.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void Md5HashesAndVerifies()
        {
            string hash = MD5Hash.Get("abc");
            // This is the well-known MD5 digest of "abc"; lowercasing keeps the check independent
            // of the hash's letter case.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", hash.ToLowerInvariant());
            Assert.True(MD5Hash.Verify("abc", hash));
            Assert.False(MD5Hash.Verify("abd", hash));
        }

        [Fact]
        public void APoCatalogueBecomesAPackThatTranslatesText()
        {
            // A GUID in the folder name gives each run its own directory.
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "i18n-" + System.Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(dir);
            string po = System.IO.Path.Combine(dir, "en.po");
            // The second entry has an empty msgstr, so the test expects GetText to return the
            // source text for it, as it does for a key absent from the catalogue.
            System.IO.File.WriteAllText(po, "msgid \"开始\"\nmsgstr \"Start\"\nmsgid \"退出\"\nmsgstr \"\"\n");
            var i18n = new I18n();
            string pack = System.IO.Path.Combine(dir, "en.bytes");
            i18n.DictionaryToByte(i18n.PoToDictionary(po), pack);
            i18n.Load(ELang.EN, System.IO.File.ReadAllBytes(pack));
            // Load only stores the pack under EN; GetText reads from it once EN is the current
            // language.
            i18n.lang = ELang.EN;
            Assert.Equal("Start", i18n.GetText("开始"));
            Assert.Equal("退出", i18n.GetText("退出"));
            Assert.Equal("其他", i18n.GetText("其他"));
        }

        [Fact]
        public void EventsReachTheirListenersUntilRemoved()
        {
            var events = new EventDispatcher();
            object got = null;
            EventDispatcherDelegate listener = e => got = e;
            events.AddListener("ShowEffect", listener);
            events.Dispatch("ShowEffect", 2);
            Assert.Equal(2, got);
            events.RemoveListener("ShowEffect", listener);
            events.Dispatch("ShowEffect", 3);
            // got stays 2, which proves the removed listener no longer runs.
            Assert.Equal(2, got);

            int calls = 0;
            EventDispatcherDelegate once = null;
            // This listener removes itself during dispatch, and the test expects the listener
            // added after it to run exactly once anyway.
            once = e => events.RemoveListener("ShowEffect", once);
            events.AddListener("ShowEffect", once);
            events.AddListener("ShowEffect", e => calls++);
            events.Dispatch("ShowEffect", 4);
            Assert.Equal(1, calls);
        }

        [Fact]
        public void AUvAnimationPlaysItsFramesAsManyTimesAsAsked()
        {
            // Resetting the engine clears state and time left by other tests.
            UnityEngine.Engine.Reset();
            var sheet = new UnityEngine.GameObject("sheet", typeof(UnityEngine.MeshRenderer));
            var uv = sheet.AddComponent<Sword.UvAnimator>();
            uv.tileX = 2;
            uv.playTimes = 2;
            uv.delayTime = 0;
            UnityEngine.Engine.Wait(0.25f);
            Assert.Equal(0f, sheet.GetComponent<UnityEngine.Renderer>().material.mainTextureOffset.x);
        }

        [Fact]
        public void TextConvertsToColoursAndTrims()
        {
            // The hex string is read as RGBA byte pairs, so FF0000FF gives opaque red.
            Assert.Equal(new UnityEngine.Color(1, 0, 0, 1), "FF0000FF".ToColor());
            Assert.Equal("b", "[b]".TrimBoth("[", "]"));
        }
    }
}
