/*
 * Delegate signature for item-added handlers, taking the sender and the event arguments.
 */
namespace BoxingTimerNew
{
    public delegate void RepeaterViewItemAddedEventHandler(object sender, RepeaterViewItemAddedEventArgs args);
}
