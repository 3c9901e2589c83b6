namespace CC1
{
    /// <summary>
    /// SMS panel account settings. Requestnum is kept as a string; Issimplesms and Status hold
    /// their flags as integers.
    /// </summary>
    class smspanelclub
    {
        private int id;
        private string username;
        private string pass;
        private string requestnum;
        private int issimplesms;
        private int status;

        public int Id { get => id; set => id = value; }
        public string Username { get => username; set => username = value; }
        public string Pass { get => pass; set => pass = value; }
        public string Requestnum { get => requestnum; set => requestnum = value; }
        public int Issimplesms { get => issimplesms; set => issimplesms = value; }
        public int Status { get => status; set => status = value; }
    }
}
