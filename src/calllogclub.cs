/*
 * Holds one call record as a plain mutable object. Each property reads and writes its own private
 * field with no checks, so nothing is validated here.
 */
using System;

namespace CC1
{
   class calllogclub
    {
            private int id;
            private string customernumber;
            private int customerid;
            private int userid;
            private DateTime calldate;
            private string calltext;

            public int Id { get => id; set => id = value; }
            public string Customernumber { get => customernumber; set => customernumber = value; }
            public int Customerid { get => customerid; set => customerid = value; }
            public int Userid { get => userid; set => userid = value; }
            /// <summary>
            /// Calldate is DateTime.MinValue until it is set, because DateTime is a value type and
            /// cannot be null.
            /// </summary>
            public DateTime Calldate { get => calldate; set => calldate = value; }
            public string Calltext { get => calltext; set => calltext = value; }
     }
}
