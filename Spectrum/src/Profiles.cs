using System;
using System.Collections.Generic;
using System.Data;
using Libraries;

namespace Spectrum
{
    /// <summary>
    /// The users of the Users table, for the start windows (frmSplash, dlgWelcome).
    /// </summary>
    public static class Profiles
    {
        public static ProfileCollection ProfileList = new ProfileCollection();

        public class Profile
        {
            public int ID;
            public string Name;
        }

        public class ProfileCollection
        {
            private List<Profile> Users = new List<Profile>();

            public ProfileCollection()
            {
                DataSet dsUsers = new DataSet();
                if (DatabaseObject.GetTable(ref dsUsers, "Users", "UserID, UserName", "", "UserID"))
                {
                    foreach (DataRow dr in dsUsers.Tables["Users"].Rows)
                    {
                        Profile p = new Profile();
                        p.ID = Convert.ToInt32(dr["UserID"]);
                        p.Name = dr["UserName"].ToString();
                        Users.Add(p);
                    }
                }
            }

            public int Count
            {
                get { return Users.Count; }
            }

            public Profile this[int Index]
            {
                get { return Users[Index]; }
            }

            public Profile this[string Name]
            {
                get { return Users[IndexOf(Name)]; }
            }

            private int IndexOf(string Name)
            {
                return Users.FindIndex(delegate(Profile p) { return p.Name == Name; });
            }

            /// <summary>
            /// The user after the named one, wrapping to the first; an unknown name gives the first.
            /// </summary>
            public Profile NextUser(string Name)
            {
                return Users[(IndexOf(Name) + 1) % Users.Count];
            }

            /// <summary>
            /// The user before the named one, wrapping to the last; an unknown name gives the last.
            /// </summary>
            public Profile PrevUser(string Name)
            {
                int i = IndexOf(Name);
                return Users[(i <= 0 ? Users.Count : i) - 1];
            }
        }
    }
}
