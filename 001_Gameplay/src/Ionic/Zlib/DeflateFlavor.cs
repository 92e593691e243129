/*
 * Internal choices of deflate behaviour: Store, Fast or Slow.
 */
namespace Ionic.Zlib
{
    internal enum DeflateFlavor
    {
        Store,
        Fast,
        Slow
    }
}
