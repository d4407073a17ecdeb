/*
 * Groups small data types inside a static internal class: a key/value pair whose equality and hash
 * depend only on its integer key, an enum naming add, edit and copy modes, and a user-profile
 * object. The profile holds identity, preferences, email settings and role flags. Both classes
 * follow the IDisposable pattern, where a public Dispose calls a protected virtual Dispose(bool).
 * That overload is empty here, so disposal only suppresses finalization unless a derived class
 * overrides it.
 */
using System;

namespace BririMex
{
    internal static class SS_Data
    {
        /// <summary>
        /// Key can be changed after construction, yet hashing and equality rely on it, so changing
        /// Key while the pair is held in a hash-based collection leaves it under the wrong hash.
        /// </summary>
        public class SS_KeyValuePair : System.IDisposable
        {
            private int  mintKey;
            /// <summary>
            /// The only constructor always overwrites this empty-string default, so Value holds
            /// whatever was passed, null included.
            /// </summary>
            private string  mstrValue = "";

            public SS_KeyValuePair(int intKey, string strValue)
            {
                mintKey = intKey;
                mstrValue = strValue;
            }
            
            public int Key 
            { 
                get {return mintKey;} 
                set {mintKey = value;}
            }

            public string Value 
            { 
                get {return mstrValue;} 
                set {mstrValue = value;} 
            }

            /// <summary>
            /// Hashing the key alone keeps GetHashCode consistent with Equals, which also compares
            /// only Key.
            /// </summary>
            public override int GetHashCode()
            {
                return Key.GetHashCode();
            }
        
            /// <summary>
            /// Anything that is not an SS_KeyValuePair, null included, is not equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (!(obj is SS_KeyValuePair))
                {
                    return false;
                }
                
                SS_KeyValuePair kvp = obj as SS_KeyValuePair;
 
                if (kvp == null)
                {
                    return false;
                }
 
                // Value plays no part: pairs (5, "a") and (5, "b") compare equal and hash alike,
                // so a HashSet keeps just the first of them.
                return Key.Equals(kvp.Key);
            }

            public void Dispose()
            {
                // Dispose(true) runs before SuppressFinalize, so any cleanup a derived class adds
                // to the overload happens first.
                this.Dispose(true);
                GC.SuppressFinalize(this);            
            }

            /// <summary>
            /// Override point for derived classes; disposing is true when reached from Dispose().
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                
            }
        }

        /// <summary>
        /// Members take 0, 1 and 2 in declaration order, so default(DataAddEditMode) is Add and
        /// reordering them changes any stored numeric value.
        /// </summary>
        public enum DataAddEditMode : int
        {
            Add,
            Edit,
            Copy,
        }
   
        /// <summary>
        /// Each string field starts as string.Empty and each flag as false, so a new instance
        /// returns no null until a setter stores one.
        /// </summary>
        public class SS_UserInfo : IDisposable
        {
            private string mstrUserID = string.Empty;
            private string mstrPassword = string.Empty;
            private string mstrFirstName = string.Empty;
            private string mstrLastName = string.Empty;
            private bool mbDoNotShowTipOfTheDay = false;
            /// <summary>
            /// Defaults to 0; the Int16 type limits values to -32768 through 32767.
            /// </summary>
            private Int16 msiPreferredMapProvider = 0;
            private bool mbHasEmailRights = false;
            private string mstrEmailFrom = string.Empty;
            private string mstrEmailUserName = string.Empty;
            private string mstrEmailPassword = string.Empty;
            private bool mbIsSystemAdmininistrator = false;
            private bool mbIsMACSupervisor = false;
            private bool mbIsMembershipSupervisor = false;
            private bool mbIsAttendanceSupervisor = false;
            private bool mbIsContributionsSupervisor = false;
            private bool mbIsFinanceSupervisor = false;
            private bool mbIsSchedulerSuperisor = false;

            public SS_UserInfo()
            {
                
            }

            public string UserID
            {
                get { return mstrUserID; }
                set { mstrUserID = value; }
            }

            /// <summary>
            /// Held and returned as a plain string with no transformation.
            /// </summary>
            public string Password
            {
                get { return mstrPassword; }
                set { mstrPassword = value; }
            }

            public string FirstName
            {
                get { return mstrFirstName; }
                set { mstrFirstName = value; }
            }

            public string LastName
            {
                get { return mstrLastName; }
                set { mstrLastName = value; }
            }

            public bool DoNotShowTipOfTheDay
            {
                get { return mbDoNotShowTipOfTheDay; }
                set { mbDoNotShowTipOfTheDay = value; }
            }

            public Int16 PreferredMapProvider
            {
                get { return msiPreferredMapProvider; }
                set { msiPreferredMapProvider = value; }
            }

            public bool HasEmailRights
            {
                get { return mbHasEmailRights; }
                set { mbHasEmailRights = value; }
            }

            public string EmailFrom
            {
                get { return mstrEmailFrom; }
                set { mstrEmailFrom = value; }
            }

            public string EmailPassword
            {
                get { return mstrEmailPassword; }
                set { mstrEmailPassword = value; }
            }

            public bool IsSystemAdmininistrator
            {
                get { return mbIsSystemAdmininistrator; }
                set { mbIsSystemAdmininistrator = value; }
            }

            public bool IsMACSupervisor
            {
                get { return mbIsMACSupervisor; }
                set { mbIsMACSupervisor = value; }
            }

            public bool IsMembershipSupervisor
            {
                get { return mbIsMembershipSupervisor; }
                set { mbIsMembershipSupervisor = value; }
            }

            public bool IsAttendanceSupervisor
            {
                get { return mbIsAttendanceSupervisor; }
                set { mbIsAttendanceSupervisor = value; }
            }

            public bool IsContributionsSupervisor
            {
                get { return mbIsContributionsSupervisor; }
                set { mbIsContributionsSupervisor = value; }
            }

            public bool IsFinanceSupervisor
            {
                get { return mbIsFinanceSupervisor; }
                set { mbIsFinanceSupervisor = value; }
            }

            public bool IsSchedulerSuperisor
            {
                get { return mbIsSchedulerSuperisor; }
                set { mbIsSchedulerSuperisor = value; }
            }

            #region "IDisposable Implementation"                

            /// <summary>
            /// Same pattern as SS_KeyValuePair: the empty overload below means this only suppresses
            /// finalization.
            /// </summary>
            public void Dispose()
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);            
            }

            protected virtual void Dispose(bool disposing)
            {
                
            }
            #endregion

        }
    }


}
