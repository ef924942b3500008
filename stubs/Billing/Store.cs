// Stand-in for the app store's billing service: no store; a purchase answers unpaid, on a later frame, unless a test sets AnswerPaid.
using System;
using UnityEngine;

namespace Billing
{
    public static class Store
    {
        // Test hook: purchases asked for while true answer paid.
        public static bool AnswerPaid;

        public static void Buy(string productKey, Action<bool> answer)
        {
            bool paid = AnswerPaid;
            Debug.Log("Billing: buy " + productKey + " -> " + (paid ? "paid" : "not paid"));
            Libraries.Later(() =>
            {
                if (answer != null)
                    answer(paid);
            });
        }

        internal static void ResetAll()
        {
            AnswerPaid = false;
        }
    }
}
