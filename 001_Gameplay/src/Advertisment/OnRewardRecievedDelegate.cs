/*
 * Shape of IAdBehavior.OnRewardRecieved callbacks: an int amount and a name.
 */
namespace Advertisment
{
    public delegate void OnRewardRecievedDelegate(int amount, string name);
}
