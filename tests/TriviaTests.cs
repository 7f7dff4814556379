using RALLARIO;
using UnityEngine;
using Utils;
using Utils.UI;
using Vuforia;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ARTriviaController in the "AR" scene.
    /// </summary>
    public class TriviaTests
    {
        /// <summary>
        /// Card 30 asks its question in the selected language; an answer is marked, locks the
        /// others and returns to scanning; the next sight asks again with the marks cleared; a right
        /// and a wrong mark show together.
        /// </summary>
        [Fact]
        public void AnswerIsMarkedLockedThenScanReturns()
        {
            var nav = Host.OpenScan("es");
            var card = Host.Find<ImageTargetBehaviour>("IT_Tarjeta30");
            var model = Host.Find<ARTriviaViewModel>("TriviaView");
            var a = Host.Find<ARTriviaButton>("ButtonA");
            var b = Host.Find<ARTriviaButton>("ButtonB");
            var c = Host.Find<ARTriviaButton>("ButtonC");

            card.CurrentStatus = TrackableBehaviour.Status.TRACKED;
            Assert.Equal("TriviaView", nav.current.name);
            Assert.Equal("¿Cuántos jugadores tiene un equipo de fútbol en el campo?", Host.Find<UUIText>("TextTrivia").text);
            Assert.Equal(new[] { "Nueve", "Once", "Quince" }, new[] { a.label, b.label, c.label });

            b.Press();
            a.Press();
            Assert.Equal(new[] { model._pasiveSprite, model._rightSprite, model._pasiveSprite }, new[] { a.sprite, b.sprite, c.sprite });
            Host.Run(1);
            Assert.Equal("TriviaView", nav.current.name);
            Assert.True(Host.RunUntil(() => nav.current.name == "ScanView"));

            card.CurrentStatus = TrackableBehaviour.Status.NOT_FOUND;
            card.CurrentStatus = TrackableBehaviour.Status.TRACKED;
            Assert.Equal("TriviaView", nav.current.name);
            Assert.Equal(new[] { model._pasiveSprite, model._pasiveSprite, model._pasiveSprite }, new[] { a.sprite, b.sprite, c.sprite });
            c.Press();
            b.Press();
            Assert.Equal(new[] { model._pasiveSprite, model._pasiveSprite, model._wrongSprite }, new[] { a.sprite, b.sprite, c.sprite });
            model.right = 1;
            Assert.Equal(new[] { model._pasiveSprite, model._rightSprite, model._wrongSprite }, new[] { a.sprite, b.sprite, c.sprite });
            Assert.True(Host.RunUntil(() => nav.current.name == "ScanView"));
        }
    }
}
