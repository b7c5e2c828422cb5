// Stands in for Rg.Plugins.Popup.Animations.ScaleAnimation: the popup's content starts at ScaleIn
// and ends at full size, then shrinks to ScaleOut on the way out. With no screen to animate on,
// each step lands on its end values at once; durations and easings are kept as set.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Animations
{
    public class ScaleAnimation : IPopupAnimation
    {
        public uint DurationIn { get; set; } = 200;

        public uint DurationOut { get; set; } = 200;

        public Easing EasingIn { get; set; } = Easing.Linear;

        public Easing EasingOut { get; set; } = Easing.Linear;

        public bool HasBackgroundAnimation { get; set; } = true;

        public MoveAnimationOptions PositionIn { get; set; } = MoveAnimationOptions.Center;

        public MoveAnimationOptions PositionOut { get; set; } = MoveAnimationOptions.Center;

        public double ScaleIn { get; set; } = 0.8;

        public double ScaleOut { get; set; } = 0.8;

        public void Preparing(View content, PopupPage page)
        {
            if (content != null)
            {
                content.Scale = ScaleIn;
            }
        }

        public Task Appearing(View content, PopupPage page)
        {
            if (content != null)
            {
                content.Scale = 1;
            }
            return Task.CompletedTask;
        }

        public Task Disappearing(View content, PopupPage page)
        {
            if (content != null)
            {
                content.Scale = ScaleOut;
            }
            return Task.CompletedTask;
        }
    }
}
