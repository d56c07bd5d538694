/*
 * Wraps a JSON Web Token after decoding. Decode splits the compact string at its dots,
 * Base64Url-decodes the first two segments with CUtil, parses each as a JSON object into a
 * string-keyed dictionary, and builds the token from them. The claim getters read single header or
 * payload entries through DictionaryValueGet. Validate reads those getters to check algorithm,
 * expiry, issuer, audience and, when an access token is supplied, the at_hash claim. Every member
 * uses the same bracket: CExceptionService.BeforeBodyProcess, the body in a try that catches every
 * Exception, then AfterBodyProcess with whatever was caught, so failures pass through that
 * service.
 */
using System;
using System.Collections.Generic;
using System.Text;

using GalroRio;
using Newtonsoft.Json;


namespace PGAppleAuthorizationHelper1
{
    /// <summary>
    /// Implements IExceptionHandle so CExceptionService can raise, subscribe to and unsubscribe
    /// from OnErrorOccurred on this instance, and IDisposable, whose Dispose reaches the service
    /// only when IsInitialized is true.
    /// </summary>
    public class CJwtToken : IExceptionHandle, IDisposable
    {
        //=============================================================================
        public CJwtToken()
        {
            // These locals describe the member to CExceptionService. The kind, type and readable
            // name go to BeforeBodyProcess, which fills lExceptionReporting by reference. Any
            // caught exception and lExceptionPrepared, still null here, go to AfterBodyProcess
            // together with that reporting object.
            MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Constructor;
            Object[,] lMethodParameters = null;
            Type lType = typeof(CJwtToken);
            String lMethodName = $"CJwtToken()";
            Exception lExceptionThrow = null;
            CException lExceptionPrepared = null;
            CException lExceptionReporting = null;
            try
            {
                // Only the exception-service bracket runs here; no token fields are assigned, so
                // the header and payload dictionaries keep their default value.
                CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, this, lType, lMethodName, ref lExceptionReporting);
            }
            catch (Exception lException) { lExceptionThrow = lException; }
            // Called after the catch, so it runs whether or not BeforeBodyProcess threw;
            // lExceptionThrow is null on the normal path.
            CExceptionService.AfterBodyProcess(lMethodErrorHandleType, this, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
        }
        //=============================================================================
        public CJwtToken(String iEncodedJwt, Dictionary<String, Object> iHeader, Dictionary<String, Object> iPayload, String iSignature)
        {
            MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Constructor;
            // Arguments are stored as name/value pairs so AfterBodyProcess receives them alongside
            // any exception caught in the body.
            Object[,] lMethodParameters = new Object[,] { { nameof(iEncodedJwt), iEncodedJwt }, { nameof(iHeader), iHeader }, { nameof(iPayload), iPayload }, { nameof(iSignature), iSignature } };
            Type lType = typeof(CJwtToken);
            // Builds the readable signature from nameof and typeof, so it reads as
            // CJwtToken(System.String, System.Collections.Generic.Dictionary<System.String,
            // System.Object>, ...) and keeps up with renames of the class.
            String lMethodName = $"{nameof(CJwtToken)}({typeof(String)}, System.Collections.Generic.Dictionary<{typeof(String)}, {typeof(Object)}>, System.Collections.Generic.Dictionary<{typeof(String)}, {typeof(Object)}>, {typeof(String)})";
            Exception lExceptionThrow = null;
            CException lExceptionPrepared = null;
            CException lExceptionReporting = null;
            try
            {
                CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, this, lType, lMethodName, ref lExceptionReporting);

                // Keeps the full compact string and the third, still-encoded segment exactly as
                // Decode passed them; neither is changed later.
                this.mstrRaw = iEncodedJwt;
                this.mstrSignature = iSignature;
                // A null header is replaced by an empty dictionary, so the getters' TryGetValue
                // calls find no key instead of working on null. Json.NET returns null when a
                // segment's JSON text is the literal null, which is how Decode can pass null.
                if (iHeader == null)
                {
                    this.mdicHeader = new Dictionary<String, Object>();
                }
                else
                {
                    this.mdicHeader = iHeader;
                }
                // Same rule for the payload: after this constructor both dictionaries are
                // non-null, and missing claims read as null or DateTimeOffset.MinValue.
                if (iPayload == null)
                {
                    this.mdicPayload = new Dictionary<String, Object>();
                }
                else
                {
                    this.mdicPayload = iPayload;
                }
            }
            catch (Exception lException) { lExceptionThrow = lException; }
            CExceptionService.AfterBodyProcess(lMethodErrorHandleType, this, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
        }
        //=============================================================================
        public String Raw
        {
            get
            {
                MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Static;
                Object[,] lMethodParameters = null;
                Type lType = typeof(CJwtToken);
                String lMethodName = $"get_{nameof(this.Raw)}()";
                String lReturn = null;
                Exception lExceptionThrow = null;
                CException lExceptionPrepared = null;
                CException lExceptionReporting = null;
                try
                {
                    CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, this, lType, lMethodName, ref lExceptionReporting);

                    // Returns the stored compact string unchanged; for a decoded token it is the
                    // exact text that was given to Decode.
                    lReturn = this.mstrRaw;
                }
                catch (Exception lException) { lExceptionThrow = lException; }
                CExceptionService.AfterBodyProcess(lMethodErrorHandleType, this, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
                return lReturn;
            }
        }
        //=============================================================================
        public String Name
        {
            get
            {
                MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Static;
                Object[,] lMethodParameters = null;
                Type lType = typeof(CJwtToken);
                String lMethodName = $"get_{nameof(this.Name)}()";
                String lReturn = null;
                Exception lExceptionThrow = null;
                CException lExceptionPrepared = null;
                CException lExceptionReporting = null;
                try
                {
                    CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, this, lType, lMethodName, ref lExceptionReporting);

                    // Reads the payload 'name' entry as a string; when the key is absent,
                    // DictionaryValueGet returns null for this reference type.
                    lReturn = this.DictionaryValueGet<String>(this.mdicPayload, "name");
                }
                catch (Exception lException) { lExceptionThrow = lException; }
                CExceptionService.AfterBodyProcess(lMethodErrorHandleType, this, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
                return lReturn;
            }
        }
        //=============================================================================
        public String EMail
        {
            get
            {
                MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Static;
                Object[,] lMethodParameters = null;
                Type lType = typeof(CJwtToken);
                String lMethodName = $"get_{nameof(this.EMail)}()";
                String lReturn = null;
                Exception lExceptionThrow = null;
                CException lExceptionPrepared = null;
                CException lExceptionReporting = null;
                try
                {
                    CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, this, lType, lMethodName, ref lExceptionReporting);

                    // Payload 'email' entry as a string, or null when absent.
                    lReturn = this.DictionaryValueGet<String>(this.mdicPayload, "email");
                }
                catch (Exception lException) { lExceptionThrow = lException; }
                CExceptionService.AfterBodyProcess(lMethodErrorHandleType, this, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
                return lReturn;
            }
        }
        //=============================================================================
        public String Algorithm
        {
            get
            {
                MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Static;
                Object[,] lMethodParameters = null;
                Type lType = typeof(CJwtToken);
                String lMethodName = $"get_{nameof(this.Algorithm)}()";
                String lReturn = null;
                Exception lExceptionThrow = null;
                CException lExceptionPrepared = null;
                CException lExceptionReporting = null;
                try
                {
                    CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, this, lType, lMethodName, ref lExceptionReporting);

                    // Header 'alg' entry. Validate compares it with the expected algorithm before
                    // any other check.
                    lReturn = this.DictionaryValueGet<String>(this.mdicHeader, "alg");
                }
                catch (Exception lException) { lExceptionThrow = lException; }
                CExceptionService.AfterBodyProcess(lMethodErrorHandleType, this, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
                return lReturn;
            }
        }
        //=============================================================================
        public String Type
        {
            get
            {
                MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Static;
                Object[,] lMethodParameters = null;
                Type lType = typeof(CJwtToken);
                String lMethodName = $"get_{nameof(this.Type)}()";
                String lReturn = null;
                Exception lExceptionThrow = null;
                CException lExceptionPrepared = null;
                CException lExceptionReporting = null;
                try
                {
                    CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, this, lType, lMethodName, ref lExceptionReporting);

                    // Header 'typ' entry as a string, or null when absent.
                    lReturn = this.DictionaryValueGet<String>(this.mdicHeader, "typ");
                }
                catch (Exception lException) { lExceptionThrow = lException; }
                CExceptionService.AfterBodyProcess(lMethodErrorHandleType, this, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
                return lReturn;
            }
        }
        //=============================================================================
        public String Issuer
        {
            get
            {
                MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Static;
                Object[,] lMethodParameters = null;
                Type lType = typeof(CJwtToken);
                String lMethodName = $"get_{nameof(this.Issuer)}()";
                String lReturn = null;
                Exception lExceptionThrow = null;
                CException lExceptionPrepared = null;
                CException lExceptionReporting = null;
                try
                {
                    CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, this, lType, lMethodName, ref lExceptionReporting);

                    // Payload 'iss' entry. Validate compares it case-insensitively with the
                    // expected issuer.
                    lReturn = this.DictionaryValueGet<String>(this.mdicPayload, "iss");
                }
                catch (Exception lException) { lExceptionThrow = lException; }
                CExceptionService.AfterBodyProcess(lMethodErrorHandleType, this, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
                return lReturn;
            }
        }
        //=============================================================================
        public String Subject
        {
            get
            {
                MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Static;
                Object[,] lMethodParameters = null;
                Type lType = typeof(CJwtToken);
                String lMethodName = $"get_{nameof(this.Subject)}()";
                String lReturn = null;
                Exception lExceptionThrow = null;
                CException lExceptionPrepared = null;
                CException lExceptionReporting = null;
                try
                {
                    CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, this, lType, lMethodName, ref lExceptionReporting);

                    // Payload 'sub' entry as a string, or null when absent.
                    lReturn = this.DictionaryValueGet<String>(this.mdicPayload, "sub");
                }
                catch (Exception lException) { lExceptionThrow = lException; }
                CExceptionService.AfterBodyProcess(lMethodErrorHandleType, this, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
                return lReturn;
            }
        }
        //=============================================================================
        public String Audience
        {
            get
            {
                MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Static;
                Object[,] lMethodParameters = null;
                Type lType = typeof(CJwtToken);
                String lMethodName = $"get_{nameof(this.Audience)}()";
                String lReturn = null;
                Exception lExceptionThrow = null;
                CException lExceptionPrepared = null;
                CException lExceptionReporting = null;
                try
                {
                    CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, this, lType, lMethodName, ref lExceptionReporting);

                    // Payload 'aud' entry read as a single string. Validate compares it with the
                    // expected client id.
                    lReturn = this.DictionaryValueGet<String>(this.mdicPayload, "aud");
                }
                catch (Exception lException) { lExceptionThrow = lException; }
                CExceptionService.AfterBodyProcess(lMethodErrorHandleType, this, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
                return lReturn;
            }
        }
        //=============================================================================
        public String TokenId
        {
            get
            {
                MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Static;
                Object[,] lMethodParameters = null;
                Type lType = typeof(CJwtToken);
                String lMethodName = $"get_{nameof(this.TokenId)}()";
                String lReturn = null;
                Exception lExceptionThrow = null;
                CException lExceptionPrepared = null;
                CException lExceptionReporting = null;
                try
                {
                    CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, this, lType, lMethodName, ref lExceptionReporting);

                    // Payload 'jti' entry as a string, or null when absent.
                    lReturn = this.DictionaryValueGet<String>(this.mdicPayload, "jti");
                }
                catch (Exception lException) { lExceptionThrow = lException; }
                CExceptionService.AfterBodyProcess(lMethodErrorHandleType, this, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
                return lReturn;
            }
        }
        //=============================================================================
        public String AccessTokenHash
        {
            get
            {
                MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Static;
                Object[,] lMethodParameters = null;
                Type lType = typeof(CJwtToken);
                String lMethodName = $"get_{nameof(this.AccessTokenHash)}()";
                String lReturn = null;
                Exception lExceptionThrow = null;
                CException lExceptionPrepared = null;
                CException lExceptionReporting = null;
                try
                {
                    CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, this, lType, lMethodName, ref lExceptionReporting);

                    // Payload 'at_hash' entry. When both this and an access token are present,
                    // Validate compares it with CUtil.Sha256AtHash of that token.
                    lReturn = this.DictionaryValueGet<String>(this.mdicPayload, "at_hash");
                }
                catch (Exception lException) { lExceptionThrow = lException; }
                CExceptionService.AfterBodyProcess(lMethodErrorHandleType, this, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
                return lReturn;
            }
        }
        //=============================================================================
        public String Nonce
        {
            get
            {
                MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Static;
                Object[,] lMethodParameters = null;
                Type lType = typeof(CJwtToken);
                String lMethodName = $"get_{nameof(this.Nonce)}()";
                String lReturn = null;
                Exception lExceptionThrow = null;
                CException lExceptionPrepared = null;
                CException lExceptionReporting = null;
                try
                {
                    CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, this, lType, lMethodName, ref lExceptionReporting);

                    // Payload 'nonce' entry as a string, or null when absent.
                    lReturn = this.DictionaryValueGet<String>(this.mdicPayload, "nonce");
                }
                catch (Exception lException) { lExceptionThrow = lException; }
                CExceptionService.AfterBodyProcess(lMethodErrorHandleType, this, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
                return lReturn;
            }
        }
        //=============================================================================
        public DateTimeOffset Expiration
        {
            get
            {
                MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Static;
                Object[,] lMethodParameters = null;
                Type lType = typeof(CJwtToken);
                String lMethodName = $"get_{nameof(this.Expiration)}()";
                DateTimeOffset lReturn = default;
                Exception lExceptionThrow = null;
                CException lExceptionPrepared = null;
                CException lExceptionReporting = null;
                try
                {
                    CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, this, lType, lMethodName, ref lExceptionReporting);

                    // The 'exp' claim counts seconds since the Unix epoch and becomes a UTC-offset
                    // DateTimeOffset; for example, 3600 is one hour after the epoch. An absent
                    // claim gives DateTimeOffset.MinValue.
                    lReturn = this.DictionaryValueGet<DateTimeOffset>(this.mdicPayload, "exp");
                }
                catch (Exception lException) { lExceptionThrow = lException; }
                CExceptionService.AfterBodyProcess(lMethodErrorHandleType, this, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
                return lReturn;
            }
        }
        //=============================================================================
        public DateTimeOffset Issued
        {
            get
            {
                MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Static;
                Object[,] lMethodParameters = null;
                Type lType = typeof(CJwtToken);
                String lMethodName = $"get_{nameof(this.Issued)}()";
                DateTimeOffset lReturn = default;
                Exception lExceptionThrow = null;
                CException lExceptionPrepared = null;
                CException lExceptionReporting = null;
                try
                {
                    CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, this, lType, lMethodName, ref lExceptionReporting);

                    // The 'iat' claim, converted the same way from Unix seconds; absent gives
                    // DateTimeOffset.MinValue.
                    lReturn = this.DictionaryValueGet<DateTimeOffset>(this.mdicPayload, "iat");
                }
                catch (Exception lException) { lExceptionThrow = lException; }
                CExceptionService.AfterBodyProcess(lMethodErrorHandleType, this, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
                return lReturn;
            }
        }
        //=============================================================================
        public DateTimeOffset NotBefore
        {
            get
            {
                MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Static;
                Object[,] lMethodParameters = null;
                Type lType = typeof(CJwtToken);
                String lMethodName = $"get_{nameof(this.NotBefore)}()";
                DateTimeOffset lReturn = default;
                Exception lExceptionThrow = null;
                CException lExceptionPrepared = null;
                CException lExceptionReporting = null;
                try
                {
                    CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, this, lType, lMethodName, ref lExceptionReporting);

                    // The 'nbf' claim, converted the same way from Unix seconds; absent gives
                    // DateTimeOffset.MinValue.
                    lReturn = this.DictionaryValueGet<DateTimeOffset>(this.mdicPayload, "nbf");
                }
                catch (Exception lException) { lExceptionThrow = lException; }
                CExceptionService.AfterBodyProcess(lMethodErrorHandleType, this, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
                return lReturn;
            }
        }
        //=============================================================================
        public Boolean Validate(String iExpectedClientId, String iExpectedAlgorithm, String iExpectedIssuer, String iAccessToken = null)
        {
            MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Static;
            // iAccessToken defaults to null, which makes the at_hash step below optional for
            // callers that hold only the id token.
            Object[,] lMethodParameters = new Object[,] { { nameof(iExpectedClientId), iExpectedClientId }, { nameof(iExpectedAlgorithm), iExpectedAlgorithm }, { nameof(iExpectedIssuer), iExpectedIssuer }, { nameof(iAccessToken), iAccessToken } };
            Type lType = typeof(CJwtToken);
            String lMethodName = $"{nameof(this.Validate)}({typeof(String)}, {typeof(String)}, {typeof(String)}, {typeof(String)})";
            Boolean lReturn = default;
            Exception lExceptionThrow = null;
            CException lExceptionPrepared = null;
            CException lExceptionReporting = null;
            try
            {
                // The checks run in a fixed order: algorithm, expiry, issuer, audience, then
                // access-token hash. The first failing check calls SystemExceptionThrow. When that
                // throws, the catch records it and skips the remaining checks and the final
                // assignment, leaving lReturn at false.
                CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, this, lType, lMethodName, ref lExceptionReporting);
                //--------------------------------------------------
                // Проверяем алгоритм
                if (Algorithm.Equals(iExpectedAlgorithm, StringComparison.OrdinalIgnoreCase) == false)
                {
                    // The comparison ignores case, so 'rs256' matches 'RS256'. The received and
                    // expected values are attached as labelled detail pairs.
                    CExceptionService.SystemExceptionThrow("Неверный алгоритм подписи IdToken.", "Полученный алгоритм", Algorithm, "Ожидаемый алгоритм", iExpectedAlgorithm);
                }
                //--------------------------------------------------
                // Срок действия IdToken
                if (this.Expiration < (DateTimeOffset)DateTime.UtcNow)
                {
                    // Reached when exp is strictly earlier than the current UTC time, so an exp
                    // equal to now still passes. An absent exp reads as MinValue and always ends
                    // up here.
                    CExceptionService.SystemExceptionThrow("Срог действия IdToken закончился.");
                }
                //--------------------------------------------------
                // Проверяем источник
                if (Issuer.Equals(iExpectedIssuer, StringComparison.OrdinalIgnoreCase) == false)
                {
                    // The issuer comparison ignores case, and both issuers are attached to the
                    // error details.
                    CExceptionService.SystemExceptionThrow("Неверный источник получения IdToken.", "Полученный источник", Issuer, "Ожидаемый источник", iExpectedIssuer);
                }
                //--------------------------------------------------
                // Проверяем выпущен для именно для этого приложения
                if (Audience.Equals(iExpectedClientId, StringComparison.OrdinalIgnoreCase) == false)
                {
                    // The audience must equal the client id the caller expects, ignoring case.
                    // Unlike the other checks, this message carries no detail pairs.
                    CExceptionService.SystemExceptionThrow("Неверное поле 'aud' в IdToken.");
                }
                //--------------------------------------------------
                // Проверяем совпадение хэша Access Token
                if (String.IsNullOrEmpty(iAccessToken) == false)
                {
                    // Both an access-token argument and an at_hash claim must be non-empty for the
                    // hash check to run. If either is missing the check is skipped, and validation
                    // can still succeed.
                    if (String.IsNullOrEmpty(AccessTokenHash) == false)
                    {
                        // Recomputes the expected claim: the first 16 bytes of the SHA-256 of the
                        // token's UTF-8 bytes, Base64Url-encoded without padding, which is 22
                        // characters.
                        String lTokenHash = CUtil.Sha256AtHash(iAccessToken);
                        // The comparison is ordinal and case-sensitive, because upper and lower
                        // case letters are different Base64Url digits.
                        if (AccessTokenHash.Equals(lTokenHash, StringComparison.Ordinal) == false)
                        {
                            CExceptionService.SystemExceptionThrow("Неверный хэш полученного Access Token.", "Полученное значение", AccessTokenHash, "Ожидаемое значение", lTokenHash);
                        }
                    }
                }
                //--------------------------------------------------
                lReturn = true;
            }
            catch (Exception lException) { lExceptionThrow = lException; }
            // lReturn is true here only if every check above passed; on any caught exception it
            // still holds its false default.
            CExceptionService.AfterBodyProcess(lMethodErrorHandleType, this, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
            return lReturn;
        }
        //=============================================================================
        public static CJwtToken Decode(String iEncodedJwt)
        {
            MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Static;
            Object[,] lMethodParameters = new Object[,] { { nameof(iEncodedJwt), iEncodedJwt } };
            Type lType = typeof(CJwtToken);
            String lMethodName = $"{nameof(Decode)}({typeof(String)})";
            CJwtToken lReturn = default;
            Exception lExceptionThrow = null;
            CException lExceptionPrepared = null;
            CException lExceptionReporting = null;
            try
            {
                // Decode is static, so there is no instance to report through; BeforeBodyProcess
                // gets a null handle container, and AfterBodyProcess gets default.
                IExceptionHandle lHandleContainer = null;
                CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, lHandleContainer, lType, lMethodName, ref lExceptionReporting);
                //-------------------------------------------------
                if (String.IsNullOrEmpty(iEncodedJwt) == false)
                {
                    if (iEncodedJwt.Contains(".") == true)
                    {
                        // A count of 3 keeps any further dots inside the last element, so
                        // 'h.p.s.x' gives the signature 's.x'. A string with only one dot yields
                        // two parts, and Decode returns null.
                        String[] lPartsToken = iEncodedJwt.Split(new Char[] { '.' }, 3);
                        if (lPartsToken.Length == 3)
                        {
                            // The header and payload are Base64Url text without padding;
                            // CUtil.Base64UrlDecode restores standard Base64, and the resulting
                            // bytes are read as UTF-8 JSON.
                            String lHeader = Encoding.UTF8.GetString(CUtil.Base64UrlDecode(lPartsToken[0]));
                            String lPayload = Encoding.UTF8.GetString(CUtil.Base64UrlDecode(lPartsToken[1]));
                            // Json.NET turns each JSON object into a dictionary whose integer
                            // values arrive boxed as Int64. DictionaryValueGet relies on that type
                            // for 'exp', 'iat' and 'nbf'.
                            lReturn = new CJwtToken(iEncodedJwt, JsonConvert.DeserializeObject<Dictionary<String, Object>>(lHeader), JsonConvert.DeserializeObject<Dictionary<String, Object>>(lPayload), lPartsToken[2]);
                        }
                    }
                }
                //-------------------------------------------------
            }
            catch (Exception lException) { lExceptionThrow = lException; }
            CExceptionService.AfterBodyProcess(lMethodErrorHandleType, default, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
            // Null when the input is empty, has no dot, does not split into three parts, or a
            // decoding or parsing step throws before the constructor call.
            return lReturn;
        }
        //=============================================================================
        private T DictionaryValueGet<T>(Dictionary<String, Object> iDictionary, String iKey)
        {
            MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Pretender;
            Object[,] lMethodParameters = new Object[,] { { nameof(iDictionary), iDictionary }, { nameof(iKey), iKey } };
            Type lType = typeof(CJwtToken);
            String lMethodName = $"{nameof(DictionaryValueGet)}(System.Collections.Generic.Dictionary<{typeof(String)}, {typeof(Object)}>, {typeof(String)})";
            T lReturn = default;
            Exception lExceptionThrow = null;
            CException lExceptionPrepared = null;
            CException lExceptionReporting = null;
            try
            {
                CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, this, lType, lMethodName, ref lExceptionReporting);
                //-------------------------------------------------
                Object lObjectValue = null;
                // The lookup uses the exact claim name passed by the getter. When the key is
                // absent the method falls to the else branch, with no exception.
                if (iDictionary.TryGetValue(iKey, out Object lValue) == true)
                {
                    // Time claims are Unix seconds. Unboxing with (Int64) needs the boxed value to
                    // be exactly Int64, so another numeric type throws InvalidCastException, and
                    // the catch records it.
                    if (typeof(T) == typeof(DateTimeOffset))
                    {
                        lObjectValue = DateTimeOffset.FromUnixTimeSeconds((Int64)lValue);
                    }
                    else
                    {
                        // Other types are cast straight from the stored object, so the stored
                        // value must already be of type T.
                        lObjectValue = (T)lValue;
                    }
                }
                else
                {
                    // A missing time claim becomes DateTimeOffset.MinValue. For reference types
                    // lObjectValue stays null, and the result is null.
                    if (typeof(T) == typeof(DateTimeOffset))
                    {
                        lObjectValue = DateTimeOffset.MinValue;
                    }
                }
                // Both branches store a boxed value in lObjectValue and convert it to T here, so
                // DateTimeOffset and string results share one return path.
                lReturn = (T)lObjectValue;
                //-------------------------------------------------
            }
            catch (Exception lException) { lExceptionThrow = lException; }
            CExceptionService.AfterBodyProcess(lMethodErrorHandleType, this, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
            return lReturn;
        }
        //=============================================================================
        #region Свойства
        public Boolean IsInitialized { get => this.mblnIsInitialized; set => this.mblnIsInitialized = value; }
        #endregion
        //=============================================================================
        #region Данные
        private Boolean mblnIsInitialized = false;
        /// <summary>
        /// Full compact token string as given to the four-argument constructor.
        /// </summary>
        private String mstrRaw;
        /// <summary>
        /// Third segment of the compact string, kept in its encoded form.
        /// </summary>
        private String mstrSignature;
        /// <summary>
        /// Header claims such as 'alg' and 'typ'; non-null once the four-argument constructor has
        /// run.
        /// </summary>
        private Dictionary<String, Object> mdicHeader;
        /// <summary>
        /// Payload claims such as 'iss', 'aud', 'exp' and 'at_hash'; non-null once the
        /// four-argument constructor has run.
        /// </summary>
        private Dictionary<String, Object> mdicPayload;
        #endregion
        //=============================================================================
        #region Реализация IExceptionHandle
        public event OnErrorOccurredDelegate OnErrorOccurred;
        /// <summary>
        /// The explicit interface members let CExceptionService raise OnErrorOccurred with this
        /// token as sender, read the current delegate, and add or remove handlers without exposing
        /// them on the public surface.
        /// </summary>
        void IExceptionHandle.OnErrorOccuredInvoke(CException iException) => this.OnErrorOccurred(this, iException);
        OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet() => this.OnErrorOccurred;
        void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler) => this.OnErrorOccurred += iOnErrorOccurredHandler;
        void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler) => this.OnErrorOccurred -= iOnErrorOccurredHandler;
        #endregion
        //=============================================================================
        #region Реализация IDisposable
        /// <summary>
        /// Уничтожает данный объект
        /// </summary>
        public void Dispose()
        {
            // The flag starts false, so DisposeProcess is reached only after a caller has set
            // IsInitialized to true; otherwise Dispose does nothing.
            if (this.mblnIsInitialized == true)
            {
                CExceptionService.DisposeProcess(this, null);
            }
        }
        /// <summary>
        /// The finalizer calls DestructorProcess regardless of IsInitialized, unlike Dispose.
        /// </summary>
        ~CJwtToken() { CExceptionService.DestructorProcess(this); }
        #endregion
        //=============================================================================
    }
}
