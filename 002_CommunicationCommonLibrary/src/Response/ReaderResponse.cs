/*
 * Callback signature for handlers that take a ReaderResponseEventArgs.
 */
namespace CommunicationCommonLibrary.Response
{
    public delegate void TCPMessageEventHandler(ReaderResponseEventArgs e);
}
