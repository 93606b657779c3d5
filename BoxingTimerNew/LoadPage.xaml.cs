/*
 * Start-up page built from its XAML, shown until OnStart replaces it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BoxingTimerNew
{
    public partial class LoadPage : ContentPage
    {
        public LoadPage()
        {
            InitializeComponent();
        }
    }
}
