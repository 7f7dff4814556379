using UnityEngine.UI;
using Utils;
using Xunit;

namespace Tests
{
    /// <summary>
    /// NavHandler's stack of NavLayers in the "Home_new" scene.
    /// </summary>
    public class NavigationTests
    {
        /// <summary>
        /// Push locks the layer below; a duplicate push is ignored; Pop focuses the one below again
        /// (forced: no FocusIn); PopTo pops down to a name, or all.
        /// </summary>
        [Fact]
        public void PushPopAndPopTo()
        {
            Host.NewDevice("Home_new");
            Host.Run(0.2f);
            var handler = Host.Find<NavHandler>("Home");
            var language = Host.Find<NavLayer>("LangSelection");
            var home = Host.Find<NavLayer>("Home");
            int focus = 0, languageFocus = 0;
            home.FocusIn.AddListener(() => focus++);
            home.FocusOut.AddListener(() => focus += 10);
            language.FocusIn.AddListener(() => languageFocus++);
            handler.PushCurrentChild();
            handler.Push(home);
            handler.Push(language);
            Assert.Same(home, handler.current);
            Assert.Equal(2, handler.currentIndex);
            Assert.False(Host.Find<Button>("ButtonEnglish").Press());
            handler.Pop();
            Assert.Same(language, handler.current);
            Assert.Equal(11, focus);
            Assert.False(home.interactable);
            Assert.True(language.interactable);
            Assert.Equal(0, languageFocus);
            handler.Push(home);
            handler.PopTo("LangSelection");
            Assert.Equal(1, handler.currentIndex);
            handler.PopTo("Missing");
            Assert.Null(handler.current);
            Assert.Equal(0, handler.currentIndex);
        }
    }
}
