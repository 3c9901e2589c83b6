namespace CC1
{
    /// <summary>
    /// One call-centre agent. Usergroup ties the agent to its setpermclub grants; Pass holds the
    /// lower-case MD5 of the password, never the password itself.
    /// </summary>
    class agentclub
    {
        private int id;
        private int usergroup;
        private string name;
        private string family;
        private string user;
        private string pass;
        private int number;
        private string mail;

        public int Id { get => id; set => id = value; }
        public int Usergroup { get => usergroup; set => usergroup = value; }
        public string Name { get => name; set => name = value; }
        public string Family { get => family; set => family = value; }
        public string User { get => user; set => user = value; }
        public string Pass { get => pass; set => pass = value; }
        public int Number { get => number; set => number = value; }
        public string Mail { get => mail; set => mail = value; }
    }
}
