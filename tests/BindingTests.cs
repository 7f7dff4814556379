using RALLARIO;
using UnityEngine;
using Utils;
using Utils.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// BindingManager as the view models use it: Format and the IConvert fallback (commands: SocialTests).
    /// </summary>
    public class BindingTests
    {
        /// <summary>
        /// LoaderViewModel's steps reach the slider's maxValue and wholeNumbers through Format.
        /// </summary>
        [Fact]
        public void LoaderPropertiesReachControlsThroughFormat()
        {
            Host.NewDevice("Loader");
            var model = Host.Find<LoaderViewModel>("Loader");
            var slider = Host.Find<UUISlider>("SliderLoading");
            var text = Host.Find<UUIText>("TextLoading");
            model.steps = 3;
            Assert.Equal(3f, slider.maxValue);
            Assert.True(slider.wholeNumbers);
            model.steps = 0;
            Assert.Equal(1f, slider.maxValue);
            Assert.False(slider.wholeNumbers);
            model.loadingFile = "Trivia.xml";
            Assert.Equal("Downloading data: Trivia.xml", text.text);
        }

        /// <summary>
        /// A value of another type than the control's property goes through that type's IConvert,
        /// also after Format; other members' changes are ignored.
        /// </summary>
        [Fact]
        public void OtherTypesGoThroughConverters()
        {
            Host.NewDevice("Loader");
            var model = Host.Find<LoaderViewModel>("Loader");
            var slider = Host.Find<UUISlider>("SliderLoading");
            var dialog = Host.Find<UUIText>("TextDialog");
            slider.maxValue = 10;
            BindingManager.BindControl(slider, "value", model, "steps");
            BindingManager.BindControl(dialog, "text", model, "loadingBarEnabled");
            BindingManager.BindControl(slider, "wholeNumbers", model, "steps").Format += (s, e) => e.Value = (int)e.Value - 1;
            BindingManager.BindControl(slider, "maxValue", model, "steps").Format += (s, e) => e.Value = (int)e.Value * 2.5;
            BindingManager.BindControl(slider, "interactable", model, "steps").Format += (s, e) => e.Value = (int)e.Value - 1.0;
            model.steps = 2;
            Assert.Equal(2f, slider.value);
            Assert.True(slider.wholeNumbers);
            Assert.Equal(5f, slider.maxValue);
            Assert.True(slider.interactable);
            model.loadingBarEnabled = false;
            Assert.Equal("False", dialog.text);
            dialog.text = "";
            model.steps = 1;
            Assert.False(slider.wholeNumbers);
            Assert.False(slider.interactable);
            Assert.Empty(dialog.text);
        }
    }
}
