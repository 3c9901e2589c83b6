/*
 * Holds one SMTP sending setup: login name, password, host, port, sender address and an integer
 * status. All of them sit in private fields behind pass-through properties.
 */
namespace CC1
{
    class emailpanelclub
    {
            private int id;
            private string uname;
            private string passwd;
            private string smtpaddr;
            private string smtpport;
            private string frommail;
            private int status;

            public int Id { get => id; set => id = value; }
            public string Uname { get => uname; set => uname = value; }
            public string Passwd { get => passwd; set => passwd = value; }
            public string Smtpaddr { get => smtpaddr; set => smtpaddr = value; }
            /// <summary>
            /// The port is text, so it must be parsed to an int before it is used as a port number.
            /// </summary>
            public string Smtpport { get => smtpport; set => smtpport = value; }
            public string Frommail { get => frommail; set => frommail = value; }
            public int Status { get => status; set => status = value; }
    }
}
