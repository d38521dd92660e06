/*
 * Contract for a window that displays a status message and can be closed.
 */
namespace VALLAREX.Conversions
{
    public interface IMessageForm
    {
        void UpdateMessage(string pMessage);
        void CloseForm();
    }
}
