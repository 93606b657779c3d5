/*
 * Event data that pairs a created view with the model object it was made for.
 */
using Xamarin.Forms;

namespace BoxingTimerNew
{
    public class RepeaterViewItemAddedEventArgs : System.EventArgs
    {
        public RepeaterViewItemAddedEventArgs(View view, object model)
        {
            View = view;
            Model = model;
        }

        public View View { get; }
        public object Model { get; }
    }
}
