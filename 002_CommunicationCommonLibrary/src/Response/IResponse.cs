/*
 * Contract for a reply that exposes its raw bytes.
 */
namespace CommunicationCommonLibrary.Response
{
    public interface IResponse
    {
        byte[] GetResponseBytes();
    }
}
