/*
 * Records one card use for a customer: an integer amount, an integer type code and the date it
 * happened. Each is exposed through a pass-through property.
 */
using System;

namespace CC1
{
    class customercardlogclub
    {

            private int id;
            private int customerid;
            private int amount;
            private int type;
            private DateTime usedate;

            public int Id { get => id; set => id = value; }
            public int Customerid { get => customerid; set => customerid = value; }
            public int Amount { get => amount; set => amount = value; }
            public int Type { get => type; set => type = value; }
            public DateTime Usedate { get => usedate; set => usedate = value; }
    }
}
