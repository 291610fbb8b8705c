/*
 * Holds eight text values for one record: IMIE, Logindate, AccessId, SecretKey, DeviceToken,
 * LoginId, LoginName and TAG, each read and written through a plain property.
 */
namespace Model
{
    public class Pigeon
    {
        /// <summary>
        /// No field has an initializer, so every property reads null on a new instance.
        /// </summary>
        private string _imie;
        public string IMIE
        {
            get { return _imie; }
            set { _imie = value; }
        }

        /// <summary>
        /// Logindate is a string, so no date format is enforced and nothing parses it here.
        /// </summary>
        private string _logindate;
        public string Logindate
        {
            get { return _logindate; }
            set { _logindate = value; }
        }

        private string _accessId;
        public string AccessId
        {
            get { return _accessId; }
            set { _accessId = value; }
        }

        private string _secretKey;
        public string SecretKey
        {
            get { return _secretKey; }
            set { _secretKey = value; }
        }

        private string _deviceToken;
        public string DeviceToken
        {
            get { return _deviceToken; }
            set { _deviceToken = value; }
        }

        private string _LoginId;
        public string LoginId
        {
            get { return _LoginId; }
            set { _LoginId = value; }
        }

        private string _LoginName;
        public string LoginName
        {
            get { return _LoginName; }
            set { _LoginName = value; }
        }

        private string _TAG;
        public string TAG
        {
            get { return _TAG; }
            set { _TAG = value; }
        }
    }
}
