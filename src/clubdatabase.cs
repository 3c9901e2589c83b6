namespace CC1
{
    /// <summary>
    /// Connection settings of the club database as stored in its own table. Port is an integer,
    /// unlike Smtpport on emailpanelclub.
    /// </summary>
    class clubdatabase
    {
        private int id;
        private string username;
        private string password;
        private string addr;
        private int port;

        public int Id { get => id; set => id = value; }
        public string Username { get => username; set => username = value; }
        public string Password { get => password; set => password = value; }
        public string Addr { get => addr; set => addr = value; }
        public int Port { get => port; set => port = value; }
    }
}
