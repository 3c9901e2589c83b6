/*
 * Holds one customer's details in private fields behind pass-through properties with no
 * validation. The details are the id, the shenase, the first and last name, two dates and a mail
 * address.
 */
using System;

namespace CC1
{
    class customerclub
    {
        private int id;
        private string shenase;
        private string firstname;
        private string lastname;
        private DateTime membershipdate;
        /// <summary>
        /// Both DateTime fields hold DateTime.MinValue until assigned. The type has no null, so
        /// callers must test for that value to spot an unset date.
        /// </summary>
        private DateTime lastcalldate;
        private string mail;

        public int Id { get => id; set => id = value; }
        public string Shenase { get => shenase; set => shenase = value; }
        public string Firstname { get => firstname; set => firstname = value; }
        public string Lastname { get => lastname; set => lastname = value; }
        public DateTime Membershipdate { get => membershipdate; set => membershipdate = value; }
        public DateTime Lastcalldate { get => lastcalldate; set => lastcalldate = value; }
        public string Mail { get => mail; set => mail = value; }
    }
}
