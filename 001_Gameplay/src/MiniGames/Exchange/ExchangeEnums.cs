/*
 * Market pattern directions carry -1, 0 and +1, so casting to int gives the sign. Transactions are
 * buy or sell.
 */
namespace MiniGames.Exchange
{
    public enum ExchangePatternType
    {
        negative = -1,
        neutral = 0,
        positive = +1
    }
    public enum ExchangeTransactionType
    {
        Buy,
        Sell
    }
}
