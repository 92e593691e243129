/*
 * An open deal: its direction, the chart value it opened on (whose InDayId sets when it
 * auto-closes) and the deposit that scales its profit.
 */
namespace MiniGames.Exchange {
    public class ExchangeTransaction {
        public ExchangeTransaction(ExchangeTransactionType transactionType, ExchangeValue startValue, int deposid) {
            TransactionType = transactionType;
            StartValue = startValue;
            Deposid = deposid;
        }

        public ExchangeTransactionType TransactionType { get; private set; }
        public ExchangeValue StartValue { get; private set; }
        public int Deposid { get; private set; }
    }
}
