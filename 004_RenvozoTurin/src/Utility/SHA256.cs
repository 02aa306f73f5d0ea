/*
 * Salted SHA-256 hashing of a password: the salt is hashed first, its 32-byte digest is appended
 * to the password bytes, and the whole buffer is hashed again to give a 32-byte result.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace Renvozo.Turin.Utility
{
    public static class SHA256
    {
        public static byte[] EncryptToBytes(string salt, string password)
        {
            return ComputeHash(salt, password);
        }


        public static string EncryptToString(string salt, string password)
        {
            byte[] hashBytes = EncryptToBytes(salt, password);
            // Reads the raw digest as UTF-8 text rather than hex or Base64, so stored values only
            // match strings made by this same method.
            return Encoding.UTF8.GetString(hashBytes);
        }

        public static byte[] ComputeHash(string salt, string password)
        {
            byte[] passwordAsBytes = Encoding.UTF8.GetBytes(password);
            byte[] saltAsBytes = Encoding.UTF8.GetBytes(salt);
            SHA256CryptoServiceProvider sha256 = new SHA256CryptoServiceProvider();
            byte[] hashedSaltAsBytes = sha256.ComputeHash(saltAsBytes);
            // For example, a 3-byte UTF-8 password gives a 35-byte buffer, with the password at 0
            // to 2 and the salt digest at 3 to 34.
            byte[] passwordAndSaltAsBytes = new byte[passwordAsBytes.Length + hashedSaltAsBytes.Length];
            System.Buffer.BlockCopy(passwordAsBytes, 0, passwordAndSaltAsBytes, 0, passwordAsBytes.Length);
            System.Buffer.BlockCopy(hashedSaltAsBytes, 0, passwordAndSaltAsBytes, passwordAsBytes.Length, hashedSaltAsBytes.Length);
            return sha256.ComputeHash(passwordAndSaltAsBytes);
        }
    }
}
