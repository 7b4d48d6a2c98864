/*
 * Abstraction for showing an interstitial ad for a given ad unit.
 */
namespace CaltaLio.Contracts
{
    public interface IAdmobInterstitial
    {
        void Show(string adUnit);
    }
}
