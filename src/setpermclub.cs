/*
 * Links a user group to an action id with an integer status under its own id. Every field is an
 * int behind a pass-through property.
 */
namespace CC1
{
    class setpermclub
    {
            private int id;
            private int usergroup;
            private int actionid;
            private int status;

            public int Id { get => id; set => id = value; }
            public int Usergroup { get => usergroup; set => usergroup = value; }
            public int Actionid { get => actionid; set => actionid = value; }
            public int Status { get => status; set => status = value; }
    }
}
