/*
 * Adds two read-only application-scoped settings to Settings. Each is read from the settings store
 * by its key, and the attribute's value is the default.
 */
namespace BririMex.Properties {
    
    
    internal sealed partial class Settings {
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://calllists.example/tellblast/")]
        public string MemberCallerWebSiteURL {
            get {
                return ((string)(this["MemberCallerWebSiteURL"]));
            }
        }

        /// <summary>
        /// The agent key defaults to an empty string.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MemberCallerAgentKey {
            get {
                return ((string)(this["MemberCallerAgentKey"]));
            }
        }
    }
}
