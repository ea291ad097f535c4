/*
 * Holds user-facing text, alert button labels, a UI automation ID, account key names and
 * application resource values as compile-time constants. Because each one is const, its value is
 * copied into calling code when that code compiles, so changing one needs the dependent code
 * rebuilt.
 */
namespace JaldeTor.Helpers
{
    public static class LocaleConstants
    {
        /// <summary>
        /// Identifies the password entry for automation, not for display, so rewording the messages
        /// below leaves it unchanged.
        /// </summary>
        public const string PASSWORD_ENTRY_AUTO_ID = "PasswordEntry";

        public const string ACCEPT = "ACCEPT";
        public const string ALERT_OK = "OK";
        public const string ALERT_CANCEL = "Cancel";
        public const string ALERT_YES = "YES";
        public const string ALERT_NO = "NO";
        public const string ALERT_RETRY = "RETRY";
        public const string ALERT_CALL = "CALL";
        public const string YOU_HAVE_SUCCESSFULLY_SIGNED_OUT = "You have successfully signed out.";
        public const string LOGGIN_ERROR = "Logging Error";
        public const string ERROR = "We're sorry...";
        public const string SUCCESS = "Success!";
        public const string PLEASE_TRY_AGAIN = "Please try again.";
        /// <summary>
        /// Embeds two CRLF pairs, which put a blank line between the mismatch sentence and the
        /// retry prompt.
        /// </summary>
        public const string AUTHENTICATION_FAILED = "The email and password combination entered does not match our records.\r\n\r\nPlease try again.";
        public const string AUTHENTICATION_FAILED_TITLE = "Sign In Error";
        public const string DASHBOARD_ERROR = "Dashboard data error.";
        public const string LOGGIN_IN = "Logging in...";
        public const string RETRIEVING_DASHBOARD_ITEMS = "Retrieving dashboard items...";
        public const string CONNECTION_OFFLINE_TITLE = "Offline";
        public const string CONNECTION_OFFLINE_MESSAGE = "Please check your internet connection and try again.";
        public const string REQUEST_TIMEOUT_TITLE = "Timed Out!";
        public const string REQUEST_TIMEOUT_MESSAGE = "Your request took too long to complete. Please try again!";
        public const string LOGIN_FAILED_TITLE = "Sign in Failed";
        public const string LOGIN_FAILED_MESSAGE = "Username or password provided were not valid.";
        public const string LOGIN_FAILED_REQUIRED_MESSAGE = "Both Username and Password fields are required.";
        public const string SESSION_EXPIRED_TITLE = "Session Expired";
        public const string SESSION_EXPIRED_MESSAGE = "Your session has expired. Please log in again.";
        public const string RETRIEVING_DATA = "Retrieving Data...";
        /// <summary>
        /// Ends at "sent to" with no closing punctuation, so it reads as an unfinished sentence
        /// that needs the destination joined after it.
        /// </summary>
        public const string YOUR_CARD_SUCCESSFULLY_SEND = "Your ID card has successfully been sent to";
        public const string YOUR_CARD_SUCCESSFULLY_ADDED_TO_PHOTOS = "Your ID card has successfully been added to your photos.";
        public const string YOUR_CARD_NOT_ADDED_TO_PHOTOS = "Your ID card has not been added to your photos.";
        public const string SERVER_ERROR = "⚠ Server Error";
        public const string REDIRECTING_TO_SOLROLIX = "This link will open in a web browser.";
        public const string ALERT = "Alert";
        public const string ALERT_STORAGE_PERMISSION = "Storage Permission";
        public const string ALERT_STORAGE_PERMISSION_MESSAGE = "Need storage permission to save card images";
        public const string ALERT_STORAGE_PERMISSION_FAILED = "Can not continue, try again.";
        public const string WEBVIEW_PAGE_LOADING = "Loading...";
        /// <summary>
        /// Composite format string: string.Format with BIOMETRIC_TYPE_APPLE_FACE as the argument
        /// gives "Sign in with Face ID".
        /// </summary>
        public const string ALERT_FINGERPRINT_TITLE = "Sign in with {0}";
        /// <summary>
        /// Takes the same single argument as the title above, such as "Would you like to sign in
        /// faster using Touch ID?".
        /// </summary>
        public const string ALERT_FINGERPRINT_MESSAGE = "Would you like to sign in faster using {0}?";
        public const string ALERT_FINGERPRINT_OK_BUTTON = "OK, thanks!";
        public const string ALERT_FINGERPRINT_CANCEL_BUTTON = "No";
        public const string ALERT_AUTHENTICATE_TITLE = "Sign into SOLROLIX";
        public const string ALERT_AUTHENTICATE_TITLE_DROID = "Fingerprint ID for SOLROLIX";
        public const string ALERT_AUTHENTICATE_ERROR = "Something went wrong with the Touch ID.";
        /// <summary>
        /// Same text as ALERT_FINGERPRINT_TITLE but a separate constant, so either can change
        /// alone; both need exactly one format argument.
        /// </summary>
        public const string AUTHENTICATION_TYPE = "Sign in with {0}";
        /// <summary>
        /// Formatting with BIOMETRIC_TYPE_ANDROID_TOUCH yields "Use Fingerprint ID".
        /// </summary>
        public const string USER_BIOMETRIC_AUTHENTICATION_TYPE = "Use {0}";
        /// <summary>
        /// Display names for the {0} slots above, split by platform and by face versus fingerprint
        /// sensing.
        /// </summary>
        public const string BIOMETRIC_TYPE_APPLE_FACE = "Face ID";
        public const string BIOMETRIC_TYPE_APPLE_TOUCH = "Touch ID";
        public const string BIOMETRIC_TYPE_ANDROID_FACE = "Facial Recognition";
        public const string BIOMETRIC_TYPE_ANDROID_TOUCH = "Fingerprint ID";
        /// <summary>
        /// Lower-case, unlike the capitalised biometric names above.
        /// </summary>
        public const string FINGERPRINT = "fingerprint";
        public const string FACE_RECOGNITION = "face recognition";
        public const string ERROR_MESSAGE = "We're sorry. The server encountered an error and could not complete your request.";
        public const string ERROR_EMPTY_DATA = "No data found";
        public const string CertKeyMismatchWarning = "Warning. An issue has been detected with your device.The security, performance or reliability of this mobile application may be negatively impacted.";
        public const string CertKeyMismatchTitle = "Security Warning";
        /// <summary>
        /// Two literals joined with +; the compiler folds them into one string, so the result is
        /// still a valid const.
        /// </summary>
        public const string DataMissingMessage = "We apologize for the inconvenience. There was a problem retrieving your member and plan information. " +
            "Most functionality in the app will not be available until you log out and log in again.";
        public const string AlertTitleForWebBrowser = "You are being directed to solrolix.com";
        public const string AlertMessageForWebBrowser = "This link will open in a web browser";
        /// <summary>
        /// Same wording as ERROR, kept as its own constant for the login server failure alert.
        /// </summary>
        public const string LoginServerFailureTitle = "We're sorry...";
        public const string LoginServerFailureMessage = "There was a problem connecting to the server. Please try logging in again and let us know if the problem persists.";

        /// <summary>
        /// Key names for the account password and user name; any code that reads these values back
        /// must use the same strings.
        /// </summary>
        public const string ACCOUNT_USER_PASSWORD_KEY = "Password";
        public const string ACCOUNT_USER_NAME_KEY = "UserName";

        // Application resource Constants
        public const string SECURE_KEY = "YOUR_SECURE_KEY!";
        /// <summary>
        /// Iteration count stored as an int; as with every constant here, a change reaches only
        /// code rebuilt against it.
        /// </summary>
        public const int KEY_ITERATIONS = 100;
        /// <summary>
        /// Holds the same text as APPLICATION_TITLE, but as a separate constant, so the two can
        /// diverge.
        /// </summary>
        public const string ACCOUNT_SECRETE_KEY = "SOLROLIX";
        public const string APPLICATION_TITLE = "SOLROLIX";
    }
}
