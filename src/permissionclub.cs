/*
 * Pairs a menu name with an action name under an id, as plain text fields behind pass-through
 * properties.
 */
using System;

namespace CC1
{
    class permissionclub
    {
   

            private int id;
            private string menu;
            private string action;

            public int Id { get => id; set => id = value; }
            public string Menu { get => menu; set => menu = value; }
            public string Action { get => action; set => action = value; }
    }
}
