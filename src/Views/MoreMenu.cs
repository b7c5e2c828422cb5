/*
 * Plain data holder for one menu entry: a number, icon string and title.
 */
namespace Mobility.Views
{
    public class MoreMenu
    {
        public int No { get; set; }

        public string Icon { get; set; }

        public string Title { get; set; }
    }
}
