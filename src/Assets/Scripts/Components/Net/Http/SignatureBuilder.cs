/*
 * Signs a request with HMAC-SHA256, keyed with the UTF-8 bytes of SharedSecret. The input is the
 * timestamp, user id and JSON body joined with no separators, and the digest is returned as
 * Base64.
 */
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace Alsanor.RoadToGlory.Net.Http
{
    public class SignatureBuilder
    {
        const string SharedSecret = "<SHARED_SECRET>";

        public string BuildSignature(string timeStamp, string userId, string jsonBody)
        {
            var canonicalString = BuildCanonicalString(timeStamp, userId, jsonBody);
            return BuildSignatureWithSecret(canonicalString, SharedSecret);
        }

        private string BuildCanonicalString(string timeStamp, string userId, string jsonBody)
        {
            return string.Format(
                "{0}{1}{2}", timeStamp, userId, jsonBody);
        }

        private string BuildSignatureWithSecret(string canonicalString, string secret)
        {
            var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret));
            var signatureHash = hmac.ComputeHash(Encoding.UTF8.GetBytes(canonicalString));
    
            // The 32-byte SHA-256 digest always encodes to 44 Base64 characters.
            var signatureString = System.Convert.ToBase64String(signatureHash);

            return signatureString;
        }
    }
}
