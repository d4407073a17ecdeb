/*
 * Adds two read-only application-scoped addresses of the giving web service, one for testing and
 * one live. Each is read from the settings store by key, with the attribute's value as its
 * default.
 */
namespace BririMex.Properties {
    
    
    internal sealed partial class Settings {
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://giving-test.example/cgi-bin/ws.vps")]
        public string VancoTestAddress {
            get {
                return ((string)(this["VancoTestAddress"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://giving.example/cgi-bin/ws.vps")]
        public string VancoLiveAddress {
            get {
                return ((string)(this["VancoLiveAddress"]));
            }
        }
    }
}
