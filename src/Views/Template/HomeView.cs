/*
 * Builds a view with one centered label whose text and the view's background color both come from
 * binding-context properties.
 */
using Xamarin.Forms;

namespace Mobility.Views.Template
{
    public class HomeView : ContentView
    {
        public HomeView()
        {
            // The Background binding set below replaces this white once the binding context
            // supplies a value.
            BackgroundColor = Color.White;

            var title = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black,
            };
            
            title.SetBinding(Label.TextProperty, "Title");
            this.SetBinding(BackgroundColorProperty, "Background");

            var stack = new StackLayout();
            stack.VerticalOptions = LayoutOptions.CenterAndExpand;

            stack.Children.Add(title);

            Content = stack;
        }
    }
}
