/*
 * Two small contracts: a tab's image source, and a selectable item's state and select command.
 */
using System.Windows.Input;

namespace Mobility.Controls
{
    public interface ITabProvider
    {
        string ImageSource { get; set; }
    }
    public interface ISelectable
    {
        bool IsSelected { get; set; }

        ICommand SelectCommand { get; set; }
    }
}
