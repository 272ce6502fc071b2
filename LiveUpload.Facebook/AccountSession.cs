/*
 * Holds the key, secret and owner id of a signed-in account's session, plus its expiry kept both
 * as a Unix timestamp and as the DateTime converted from it.
 */
using System;

namespace LiveUpload.Facebook {
    public class AccountSession {
        private string key;
        private string secret;
        private string ownerId;
        private DateTime? expires;
        private double expiresUnixTimestamp;

        public AccountSession(string key, string secret, string ownerId, double expiresUnixTimestamp) {
            this.key = key;
            this.secret = secret;
            this.ownerId = ownerId;
            //Unix timestamps start from UTC: http://en.wikipedia.org/wiki/Unix_time
            this.expires = FacebookParser.ConvertFromUnixTimestamp(expiresUnixTimestamp);
            this.expiresUnixTimestamp = expiresUnixTimestamp;
        }

        public string Key {
            get { return key; }
        }

        public string Secret {
            get { return secret; }
        }

        public string OwnerId {
            get { return ownerId; }
        }

        public DateTime? Expires {
            get { return expires; }
        }

        public double ExpiresUnixTimestamp {
            get { return expiresUnixTimestamp; }
        }

        /// <summary>
        /// A timestamp of zero or less means no expiry, so such a session never reports expired;
        /// otherwise it expires once the current UTC Unix time passes the stored value.
        /// </summary>
        public bool IsExpired() {
            return (expiresUnixTimestamp > 0 
                && FacebookParser.ConvertToUnixTimestamp(DateTime.UtcNow) > expiresUnixTimestamp);
        }
    }
}
