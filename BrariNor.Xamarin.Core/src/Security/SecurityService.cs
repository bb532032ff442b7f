/*
 * Encrypts and decrypts strings with AES. The key and IV are derived by Rfc2898DeriveBytes from a
 * per-device GUID kept in secure preferences under "GUID" and a fixed salt. The encrypt path
 * creates and stores the GUID when it is missing, while the decrypt path returns an empty string
 * instead, so output is readable only with the same stored GUID. Text becomes UTF-16 bytes before
 * encryption and the result is Base64 text; decryption reverses both steps. Most failures come
 * back as null or an empty string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using BrariNor.Xamarin.Core.DataPreferences;
using BrariNor.Xamarin.Core.DependencyInjection;

namespace BrariNor.Xamarin.Core.Security
{
    public class SecurityService : ISecurityService
    {
        /// <summary>
        /// Fed to Rfc2898DeriveBytes as ASCII bytes. Changing it changes the derived key and IV, so
        /// text encrypted before the change can no longer be decrypted.
        /// </summary>
        private const string Salt = "SALT_PLACEHOLDER_VALUE";

        /// <summary>
        /// Stores a new GUID as the device secret. If the store fails, null is returned so that no
        /// unsaved GUID is ever used for encryption.
        /// </summary>
        private async Task<string> GenerateGUID()
        {
            try
            {
                var prefrences = IocHelper.Resolve<IPrefrencesService>();
                // The hyphenated 36-character GUID string becomes the PBKDF2 password.
                var guid = Guid.NewGuid().ToString();
                await prefrences.SetSecureAsync("GUID", guid);
                return guid;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public async Task<string> Encrypt(string data)
        {
            try
            {
                var prefrences = IocHelper.Resolve<IPrefrencesService>();
                var guid = await prefrences.GetSecureAsync("GUID");
                if (string.IsNullOrWhiteSpace(guid))
                {
                    // The returned GUID is discarded here; PerformAesEncryption reads the stored
                    // value again.
                    await this.GenerateGUID();
                }

                return await this.PerformAesEncryption(data);
            }
            catch (Exception)
            {
                // Any failure, including a null data argument hitting the UTF-16 encoding step,
                // comes back as null rather than as an exception.
                return null;
            }
        }

        public async Task<string> PerformAesEncryption(string clearText)
        {
            var prefrences = IocHelper.Resolve<IPrefrencesService>();
            // Reads the GUID itself, so this method also works when called directly without
            // Encrypt.
            var guid = await prefrences.GetSecureAsync("GUID");
            if (string.IsNullOrWhiteSpace(guid))
            {
                // If GenerateGUID fails it returns null. Rfc2898DeriveBytes then throws inside the
                // try below, and the result is empty.
                guid = await this.GenerateGUID();
            }

            // Outside the try: a null clearText throws here and propagates to the caller.
            var clearBytes = Encoding.Unicode.GetBytes(clearText);
            // Stays empty if anything in the try fails, and that is what callers receive on
            // failure.
            var cipherText = string.Empty;

            try
            {
                using (var encryptor = Aes.Create())
                {
                    // Uses the Rfc2898DeriveBytes defaults of 1000 iterations with SHA-1; the
                    // password and salt must match on decryption.
                    var pdb = new Rfc2898DeriveBytes(guid, Encoding.ASCII.GetBytes(Salt));
                    // Key and IV come from the same PBKDF2 stream in order: the first 32 bytes
                    // form an AES-256 key and the next 16 the IV. Decryption must read them in the
                    // same order and sizes.
                    encryptor.Key = pdb.GetBytes(32);
                    encryptor.IV = pdb.GetBytes(16);
                    using (var ms = new MemoryStream())
                    {
                        using (var cs = new CryptoStream(ms, encryptor.CreateEncryptor(), CryptoStreamMode.Write))
                        {
                            cs.Write(clearBytes, 0, clearBytes.Length);
                            // Close flushes the final padded block into ms before ToArray is read.
                            // For example, 10 characters (20 UTF-16 bytes) pad to 32 bytes, which
                            // is 44 Base64 characters.
                            cs.Close();
                        }

                        cipherText = Convert.ToBase64String(ms.ToArray());
                    }
                }
            }
            catch (Exception)
            {
            }

            return cipherText;
        }

        public async Task<string> Decrypt(string encryptedData)
        {
            try
            {
                var prefrences = IocHelper.Resolve<IPrefrencesService>();
                // Missing GUID yields an empty string; no new one is made, since a fresh GUID
                // would derive a different key.
                var guid = await prefrences.GetSecureAsync("GUID");

                if (string.IsNullOrWhiteSpace(guid))
                {
                    return string.Empty;
                }

                // Null or empty input gives null, which differs from the empty string returned for
                // a missing GUID.
                if (!string.IsNullOrEmpty(encryptedData))
                {
                    return await this.PerformAesDecryption(encryptedData);
                }

                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public async Task<string> PerformAesDecryption(string cipherText)
        {
            // Returned still empty when Base64 parsing or decryption fails; text encrypted under
            // another GUID usually fails the padding check.
            var returnedCipherText = string.Empty;

            try
            {
                var prefrences = IocHelper.Resolve<IPrefrencesService>();
                var guid = await prefrences.GetSecureAsync("GUID");

                if (string.IsNullOrWhiteSpace(guid))
                {
                    return string.Empty;
                }

                // These are the cipher bytes decoded from Base64; invalid Base64 throws
                // FormatException, which is caught below.
                var clearBytes = Convert.FromBase64String(cipherText);

                using (var encryptor = Aes.Create())
                {
                    // Same password, salt and read order as in PerformAesEncryption, so the same
                    // key and IV are produced.
                    var pdb = new Rfc2898DeriveBytes(guid, Encoding.ASCII.GetBytes(Salt));
                    encryptor.Key = pdb.GetBytes(32);
                    encryptor.IV = pdb.GetBytes(16);
                    using (var ms = new MemoryStream())
                    {
                        // Close validates and strips the padding, and throws when it does not
                        // match.
                        using (var cs = new CryptoStream(ms, encryptor.CreateDecryptor(), CryptoStreamMode.Write))
                        {
                            cs.Write(clearBytes, 0, clearBytes.Length);
                            cs.Close();
                        }

                        // Read back as UTF-16 to mirror the Encoding.Unicode used when encrypting.
                        returnedCipherText = Encoding.Unicode.GetString(ms.ToArray());
                    }
                }
            }
            catch (Exception)
            {
            }

            return returnedCipherText;
        }
    }
}
