/*
 * Contract exposing a single operation that closes the application.
 */
namespace CaltaLio.Contracts
{
    public interface ICloseApp
    {
        void CloseApp();
    }
}
