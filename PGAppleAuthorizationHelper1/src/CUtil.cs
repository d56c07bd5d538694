/*
 * Supplies stateless string helpers: random nonce and state values, parsing of query or fragment
 * parameters, Base64Url decoding, and the at_hash digest that CJwtToken.Validate compares. The
 * random and hash helpers end in the private Base64UrlEncode overloads. These produce standard
 * Base64, swap '+' and '/' for '-' and '_', and drop the '=' padding. Base64UrlDecode reverses
 * those steps before Convert.FromBase64String. Every method uses the same CExceptionService
 * bracket as CJwtToken, with a null or default handle container because no instance exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

using GalroRio;

namespace PGAppleAuthorizationHelper1
{
    public static class CUtil
    {
        //=============================================================================
        public static String NonceGenerate()
        {
            MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Static;
            Object[,] lMethodParameters = null;
            Type lType = typeof(CUtil);
            String lMethodName = $"{nameof(NonceGenerate)}()";
            String lReturn = null;
            Exception lExceptionThrow = null;
            CException lExceptionPrepared = null;
            CException lExceptionReporting = null;
            try
            {
                // No instance exists, so BeforeBodyProcess gets a null handle container. The body
                // asks RandomGenerate for 32 random bytes, which become 43 Base64Url characters:
                // 44 Base64 characters minus one '='.
                IExceptionHandle lHandleContainer = null;
                CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, lHandleContainer, lType, lMethodName, ref lExceptionReporting);
                //-------------------------------------------------
                lReturn = RandomGenerate(32);
                //-------------------------------------------------
            }
            catch (Exception lException) { lExceptionThrow = lException; }
            CExceptionService.AfterBodyProcess(lMethodErrorHandleType, default, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
            return lReturn;
        }
        //=============================================================================
        public static String StateGenerate()
        {
            MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Static;
            Object[,] lMethodParameters = null;
            Type lType = typeof(CUtil);
            String lMethodName = $"{nameof(StateGenerate)}()";
            String lReturn = null;
            Exception lExceptionThrow = null;
            CException lExceptionPrepared = null;
            CException lExceptionReporting = null;
            try
            {
                // Twelve random bytes encode to exactly 16 characters, because 12 is a multiple of
                // 3 and so there is no padding to strip.
                IExceptionHandle lHandleContainer = null;
                CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, lHandleContainer, lType, lMethodName, ref lExceptionReporting);
                //-------------------------------------------------
                lReturn = RandomGenerate(12);
                //-------------------------------------------------
            }
            catch (Exception lException) { lExceptionThrow = lException; }
            CExceptionService.AfterBodyProcess(lMethodErrorHandleType, default, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
            return lReturn;
        }
        //=============================================================================
        public static IDictionary<String, String> UrlParametersParse(String iUrl)
        {
            MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Static;
            Object[,] lMethodParameters = new Object[,] { { nameof(iUrl), iUrl } };
            Type lType = typeof(CUtil);
            String lMethodName = $"{nameof(UrlParametersParse)}({typeof(String)})";
            IDictionary<String, String> lReturn = default;
            Exception lExceptionThrow = null;
            CException lExceptionPrepared = null;
            CException lExceptionReporting = null;
            try
            {
                IExceptionHandle lHandleContainer = null;
                CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, lHandleContainer, lType, lMethodName, ref lExceptionReporting);
                //-------------------------------------------------
                lReturn = new Dictionary<String, String>();
                // A null, empty or whitespace-only input returns the empty dictionary already
                // created, so callers get no null on this path.
                if (String.IsNullOrWhiteSpace(iUrl) == true)
                {
                    return lReturn;
                }
                String lParameters = iUrl;
                // '#' takes priority over '?', so in 'cb?x=1#a=2' only 'a=2' is parsed. Text
                // before the chosen marker is dropped, and with neither marker the whole string is
                // treated as parameters.
                if (iUrl.Contains("#") == true)
                {
                    lParameters = iUrl.Substring(iUrl.IndexOf('#') + 1);
                }
                else if (iUrl.Contains("?") == true)
                {
                    lParameters = iUrl.Substring(iUrl.IndexOf('?') + 1);
                }
                // Each '&'-separated piece is one key/value candidate. Empty pieces, such as the
                // one from a trailing '&', have no '=' and are skipped below.
                String[] lParts = lParameters.Split(new Char[] { '&' });
                if (lParts == null || lParts.Any() == false)
                {
                    return lReturn;
                }
                foreach (String lPart in lParts)
                {
                    // Only the first '=' splits, so 'k=a=b' gives the key 'k' and the value 'a=b'.
                    // A piece with no '=', such as 'flag', is skipped, and 'k=' stores an empty
                    // value.
                    String[] lSubParts = lPart.Split(new Char[] { '=' }, 2);
                    if (lSubParts == null || lSubParts.Length != 2)
                    {
                        continue;
                    }
                    // Indexer assignment means a repeated key keeps its last value rather than
                    // throwing as Add would. Keys and values are stored exactly as written, with
                    // no percent-decoding.
                    lReturn[lSubParts[0]] = lSubParts[1];
                }
                //-------------------------------------------------
            }
            catch (Exception lException) { lExceptionThrow = lException; }
            CExceptionService.AfterBodyProcess(lMethodErrorHandleType, default, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
            return lReturn;
        }
        //=============================================================================
        public static Byte[] Base64UrlDecode(String iEncoded)
        {
            MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Static;
            Object[,] lMethodParameters = new Object[,] { { nameof(iEncoded), iEncoded } };
            Type lType = typeof(CUtil);
            String lMethodName = $"{nameof(Base64UrlDecode)}({typeof(String)})";
            Byte[] lReturn = default;
            Exception lExceptionThrow = null;
            CException lExceptionPrepared = null;
            CException lExceptionReporting = null;
            try
            {
                IExceptionHandle lHandleContainer = null;
                CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, lHandleContainer, lType, lMethodName, ref lExceptionReporting);
                //-------------------------------------------------
                String lEncoded = iEncoded;
                // Maps the URL-safe alphabet back to the standard Base64 characters before
                // decoding.
                lEncoded = lEncoded.Replace('_', '/');
                lEncoded = lEncoded.Replace('-', '+');
                // Base64 text must have a length that is a multiple of 4. A 22-character segment
                // (22 % 4 = 2) gets '==' and decodes to 16 bytes; a remainder of 3 gets one '='. A
                // remainder of 1 is left unchanged, so FromBase64String throws and the catch
                // records it.
                switch (lEncoded.Length % 4)
                {
                    case 0: break;
                    case 2: lEncoded += "=="; break;
                    case 3: lEncoded += "="; break;
                }
                lReturn = Convert.FromBase64String(lEncoded);
                //-------------------------------------------------
            }
            catch (Exception lException) { lExceptionThrow = lException; }
            CExceptionService.AfterBodyProcess(lMethodErrorHandleType, default, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
            return lReturn;
        }
        //=============================================================================
        public static String Sha256AtHash(String iToken)
        {
            MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Static;
            Object[,] lMethodParameters = new Object[,] { { nameof(iToken), iToken } };
            Type lType = typeof(CUtil);
            String lMethodName = $"{nameof(Sha256AtHash)}({typeof(String)})";
            String lReturn = null;
            Exception lExceptionThrow = null;
            CException lExceptionPrepared = null;
            CException lExceptionReporting = null;
            try
            {
                IExceptionHandle lHandleContainer = null;
                CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, lHandleContainer, lType, lMethodName, ref lExceptionReporting);
                //-------------------------------------------------
                SHA256 lMaker = SHA256.Create();
                Byte[] lHash = lMaker.ComputeHash(Encoding.UTF8.GetBytes(iToken));
                // Sixteen bytes give 24 Base64 characters ending in '=='; with the padding removed
                // the result is 22 characters.
                lReturn = Base64UrlEncode(lHash, 0, 16); // 128 бит
                //-------------------------------------------------
            }
            catch (Exception lException) { lExceptionThrow = lException; }
            CExceptionService.AfterBodyProcess(lMethodErrorHandleType, default, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
            return lReturn;
        }
        //=============================================================================
        private static String RandomGenerate(Int32 iLength)
        {
            MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Pretender;
            Object[,] lMethodParameters = new Object[,] { { nameof(iLength), iLength } };
            Type lType = typeof(CUtil);
            String lMethodName = $"{nameof(RandomGenerate)}({typeof(Int32)})";
            String lReturn = null;
            Exception lExceptionThrow = null;
            CException lExceptionPrepared = null;
            CException lExceptionReporting = null;
            try
            {
                CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, default, lType, lMethodName, ref lExceptionReporting);
                //-------------------------------------------------
                RandomNumberGenerator lGenerator = RandomNumberGenerator.Create();
                Byte[] lData = new Byte[iLength];
                // Every byte is filled with a value from 1 to 255, and zero never appears.
                lGenerator.GetNonZeroBytes(lData);
                lReturn = Base64UrlEncode(lData);
                //-------------------------------------------------
            }
            catch (Exception lException) { lExceptionThrow = lException; }
            CExceptionService.AfterBodyProcess(lMethodErrorHandleType, default, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
            return lReturn;
        }
        //=============================================================================
        private static String Base64UrlEncode(Byte[] iData)
        {
            MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Pretender;
            Object[,] lMethodParameters = new Object[,] { { nameof(iData), iData } };
            Type lType = typeof(CUtil);
            String lMethodName = $"{nameof(Base64UrlEncode)}({typeof(Byte[])})";
            String lReturn = null;
            Exception lExceptionThrow = null;
            CException lExceptionPrepared = null;
            CException lExceptionReporting = null;
            try
            {
                // Encodes the whole array by delegating to the offset overload with offset 0 and
                // the full length.
                CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, default, lType, lMethodName, ref lExceptionReporting);
                //-------------------------------------------------
                lReturn = Base64UrlEncode(iData, 0, iData.Length);
                //-------------------------------------------------
            }
            catch (Exception lException) { lExceptionThrow = lException; }
            CExceptionService.AfterBodyProcess(lMethodErrorHandleType, default, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
            return lReturn;
        }
        //=============================================================================
        private static String Base64UrlEncode(Byte[] iData, Int32 iOffset, Int32 iLength)
        {
            MethodErrorHandleTypesEnum lMethodErrorHandleType = MethodErrorHandleTypesEnum.Pretender;
            Object[,] lMethodParameters = new Object[,] { { nameof(iData), iData }, { nameof(iOffset), iOffset }, { nameof(iLength), iLength } };
            Type lType = typeof(CUtil);
            String lMethodName = $"{nameof(Base64UrlEncode)}({typeof(Byte[])}, {typeof(Int32)}, {typeof(Int32)})";
            String lReturn = null;
            Exception lExceptionThrow = null;
            CException lExceptionPrepared = null;
            CException lExceptionReporting = null;
            try
            {
                CExceptionService.BeforeBodyProcess(lMethodErrorHandleType, default, lType, lMethodName, ref lExceptionReporting);
                //-------------------------------------------------
                /// Генерим Base64 строку
                String lBase64 = Convert.ToBase64String(iData, iOffset, iLength);
                /// Заменяем символы согласно заданию Apple
                StringBuilder lSb = new StringBuilder();
                // Walks the Base64 text once, rewriting the two characters that are not URL-safe.
                foreach (Char lChar in lBase64)
                {
                    if (lChar == '+')
                    {
                        lSb.Append('-');
                    }
                    else if (lChar == '/')
                    {
                        lSb.Append('_');
                    }
                    else if (lChar == '=')
                    {
                        // Base64 padding only appears at the end, so stopping at the first '='
                        // removes the padding and nothing else.
                        break;
                    }
                    else
                    {
                        lSb.Append(lChar);
                    }
                }
                // An empty input range gives an empty string, since ToBase64String returns no
                // characters for it.
                lReturn = lSb.ToString();
                //-------------------------------------------------
            }
            catch (Exception lException) { lExceptionThrow = lException; }
            CExceptionService.AfterBodyProcess(lMethodErrorHandleType, default, lExceptionThrow, lExceptionReporting, lMethodParameters, lExceptionPrepared);
            return lReturn;
        }
        //=============================================================================
    }
}
