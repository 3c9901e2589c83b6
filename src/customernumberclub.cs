/*
 * Ties a customer id to a single numbers string through pass-through properties, and the string is
 * stored as given.
 */
namespace CC1
{
    class customernumberclub
    {
        private int id;
        private int customerid;
        private string customernumbers;

        public int Id { get => id; set => id = value; }
        public int Customerid { get => customerid; set => customerid = value; }
        public string Customernumbers { get => customernumbers; set => customernumbers = value; }

   }
}
