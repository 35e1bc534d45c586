// Stands in for the maker's licence cipher (VellaRel.Cryptography), which decrypts a serial key
// with the machine's number. The cipher is not rebuilt: every key is refused as a wrong key would
// be, by throwing, so that no serial key passes and the licence check stays in force.
using System.Security.Cryptography;

namespace VellaRel.Cryptography
{
    public static class Cryptography
    {
        public static string Decrypt(string cipherText, string key)
        {
            throw new CryptographicException("Bad Data.");
        }
    }
}
