/*
 * Declares an empty view model that adds nothing to ViewModelBase.
 */
using Mobility.ViewModels.Base;
using Mobility.Views;

namespace Mobility.ViewModels
{
    public class TabbedViewModel : ViewModelBase
    {
        public TabbedViewModel()
        {
        }
    }
}
