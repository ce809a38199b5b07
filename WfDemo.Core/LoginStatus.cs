/*
 * Login request and reply data exchanged through data contract serialization; a login counts as
 * successful exactly when a login key is present.
 */
using System;
using System.Runtime.Serialization;

namespace WfDemo.Core
{
    [DataContract]
    public class LoginStatus
    {
        [DataMember]
        public string Username { get; set; }
        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public bool IsManager { get; set; }

        [DataMember]
        public Guid? LoginKey { get; set; }
        /// <summary>
        /// Derived from LoginKey; the empty setter ignores any incoming value, so the flag can
        /// never disagree with the key.
        /// </summary>
        [DataMember]
        public bool IsLoginSucceeded { get { return LoginKey.HasValue; } set { } }

        public LoginStatus()
        {
            this.LoginKey = null;
            this.IsManager = false;
        }
    }
}
