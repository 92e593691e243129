/*
 * Example menu page that takes a product string and starts a Facebook canvas payment for it.
 */
using Facebook.Unity;
using UnityEngine;

namespace Facebook.Unity.Example
{
    internal class Pay : MenuBase
    {
        private string payProduct = string.Empty;

        protected override void GetGui()
        {
            LabelAndTextField("Product: ", ref this.payProduct);
            if (Button("Call Pay"))
            {
                this.CallFBPay();
            }

            GUILayout.Space(10);
        }

        private void CallFBPay()
        {
            // Buys one unit with the purchaseitem action and leaves the other limits and ids null;
            // the result goes to HandleResult from the base class.
            FB.Canvas.Pay(
                    this.payProduct,
                    "purchaseitem",
                    quantity: 1,
                    quantityMin: null,
                    quantityMax: null,
                    requestId: null,
                    pricepointId: null,
                    testCurrency: null,
                    callback: this.HandleResult);
        }
    }
}
