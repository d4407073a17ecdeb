/*
 * Adds the read-only FTP settings. FTP_Class.RetreiveNewAccountInfo reads one address, user and
 * password group from them: the internal group when its flag is set, the public group otherwise.
 */
namespace BririMex.Properties {
    
    
    internal sealed partial class Settings {
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ftp://ftp.example/")]
        public string FTPServerAddress {
            get {
                return ((string)(this["FTPServerAddress"]));
            }
        }
        
        /// <summary>
        /// User and password default to empty, and RetreiveNewAccountInfo returns false while any
        /// of the three values is empty. Uploads therefore need them set in the configuration.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FTPUser {
            get {
                return ((string)(this["FTPUser"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FTPPassword {
            get {
                return ((string)(this["FTPPassword"]));
            }
        }
        
        /// <summary>
        /// The internal group mirrors the public one: an address default plus a user and password
        /// that default to empty.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ftp://ftpinternal.example/")]
        public string FTPInternalServerAddress {
            get {
                return ((string)(this["FTPInternalServerAddress"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FTPInternalUser {
            get {
                return ((string)(this["FTPInternalUser"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FTPInternalPassword {
            get {
                return ((string)(this["FTPInternalPassword"]));
            }
        }
    }
}
