namespace MySQL
{
    /// <summary>
    /// One row of a customer search: the customer's id, prefix and names.
    /// </summary>
    class Custommer
    {
        public int Id { get; set; }
        public string PrefixName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
