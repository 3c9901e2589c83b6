/*
 * Pairs a customer id with a card id and a cash value through pass-through properties.
 */
namespace CC1
{
    class customercardclub
    {
            private int id;
            private int customerid;
            private string cardid;
            private string cash;

            public int Id { get => id; set => id = value; }
            public int Customerid { get => customerid; set => customerid = value; }
            public string Cardid { get => cardid; set => cardid = value; }
            /// <summary>
            /// Cash is kept as text, so any arithmetic on it needs parsing first.
            /// </summary>
            public string Cash { get => cash; set => cash = value; }
    }
}
