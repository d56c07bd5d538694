namespace PGAppleAuthorizationHelper1
{
    /// <remarks />
    public class CDecl
    {
        /// <summary>
        /// URI Scheme for the callback (authorization/sd_callback)
        /// </summary>
        public const string CALLBACK_URI_SCHEME = "signinwithapple";

        //Label for the ID Token parameter
        internal const string ID_TOKEN_PARAMETER = "id_token"; 

        //Label for the full name parameter
        internal const string NAME_PARAMETER = "name";

        //Label for the email parameter
        internal const string EMAIL_PARAMETER = "email";

        //Label for the access token parameter
        internal const string ACCESS_TOKEN_PARAMETER = "access_token";

        /// <summary>
        /// Label for the refresh token parameter. This must match the key that CAppleAccount reads
        /// from the callback address.
        /// </summary>
        internal const string REFRESH_TOKEN_PARAMETER = "refresh_token";

        /// <summary>
        /// The header type field (typ). This is an optional field when creating the JWT.
        /// </summary>
        internal const string HEADER_FIELD_TYPE = "typ";

        /// <summary>
        /// The encryption algorithm (alg). The value of this field must be ES256. Your JWT will be rejected if this is set to a value other than ES256.
        /// </summary>
        public const string HEADER_FIELD_ALGORITHM = "alg";

        /// <summary>
        /// The header encryption algorithm. The value of this field must be ES256. Your JWT will be rejected if this is set to a value other than ES256.
        /// </summary>
        public const string HEADER_VALUE_ALGORITHM = "ES256";

        /// <summary>
        /// The header key ID field (kid). This must match the ID of the signing key. This can be retrieved from the [Certificates, Identifiers & Profiles](https://developer.apple.com/account/resources/authkeys/list) section in your developer account.
        /// </summary>
        public const string HEADER_FIELD_KEY_ID = "kid";

        /// <summary>
        /// The issuer (iss). This key is always required and must be set to the 10 character Team ID. 
        /// </summary>
        public const string PAYLOAD_FIELD_ISSUER = "iss";

        /// <summary>
        /// The subject (sub). This key is always required and must be set to the Service ID you registered.
        /// </summary>
        public const string PAYLOAD_FIELD_SUBJECT = "sub";

        /// <summary>
        /// The audience (aud). This key is always required. Set it to https://appleid.apple.com
        /// </summary>
        public const string PAYLOAD_FIELD_AUDIENCE = "aud";

        /// <summary>
        /// The expiration time (exp). The value of this key must be set to 10 minutes past the issue time. In other words, you may reuse the same token for a maximum of 10 minutes before it expires.
        /// </summary>
        public const string PAYLOAD_FIELD_EXPIRATION = "exp";

        /// <summary>
        /// The time at which the authorization code was issued (iat).
        /// </summary>
        public const string PAYLOAD_FIELD_ISSUED = "iat";

        /// <summary>
        /// The token ID
        /// </summary>
        internal const string PAYLOAD_FIELD_TOKEN_ID = "jti";

        //The access token's hash
        internal const string PAYLOAD_FIELD_ACCESS_TOKEN_HASH = "at_hash";

        /// <summary>
        /// Nonce used to bind this ID token to the code issued to the app.
        /// </summary>
        internal const string PAYLOAD_FIELD_NONCE = "nonce";

        /// <summary>
        /// Time the ID token is valid from
        /// </summary>
        internal const string PAYLOAD_FIELD_NOT_BEFORE = "nbf";
    }
}
