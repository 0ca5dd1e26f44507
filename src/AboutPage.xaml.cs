/*
 * Code-behind for the About page that only loads its XAML-defined content.
 */
using Xamarin.Forms;

namespace Al_Fanoos
{
    public partial class AboutPage : ContentPage
    {
        public AboutPage()
        {
            InitializeComponent();
        }
    }
}
