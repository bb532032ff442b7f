/*
 * Encrypts and decrypts strings with AES. The key and IV come from Rfc2898DeriveBytes, fed with a
 * fixed salt and a GUID kept in secure preferences under "GUID". Encryption creates that GUID the
 * first time it is needed. Decryption never creates one and returns empty when it is missing, so
 * data reads back only while the same GUID stays stored. Text is turned into UTF-16 bytes before
 * encryption, and the ciphertext travels as Base64. Encrypt and Decrypt catch every exception and
 * return null or empty instead of throwing.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Peldavik.Xamarin.Core.DataPreferences;
using Peldavik.Xamarin.Core.DependencyInjection;

namespace Peldavik.Xamarin.Core.Security
{
    public class SecurityService : ISecurityService
    {
        #region Constant Values

        /// <summary>
        /// Used as ASCII bytes in key derivation by both encryption and decryption; changing it
        /// makes every stored ciphertext undecryptable.
        /// </summary>
        const string Salt = "SALT_PLACEHOLDER_VALUE";

        #endregion
        #region private Method

        /// <summary>
        /// Generates the GUID.
        /// </summary>
        /// <returns>The GUID.</returns>
        private async Task<string> GenerateGUID()
        {
            try
            {
                // Default GUID format, 36 characters with hyphens. Storing it overwrites any GUID
                // already saved, which orphans data encrypted under the old one.
                var newGUID = Guid.NewGuid().ToString();

                await IocHelper.Resolve<IPrefrencesService>().SetSecureAsync("GUID", newGUID);

                return newGUID;
            }
            catch (Exception e)
            {
                // If storing fails, the exception propagates so an unsaved GUID is never used as
                // a key.
                throw;
            }
        }
        #endregion
        #region Public Method

        /// <summary>
        /// Encrypt the specified data.
        /// </summary>
        /// <returns>The encrypt.</returns>
        /// <param name="data">Data.</param>
        public async Task<string> Encrypt(string data)
        {
            try
            {
                // Ensures a key exists before encrypting. PerformAesEncryption repeats the check,
                // so calling it directly also works.
                if (string.IsNullOrWhiteSpace(await IocHelper.Resolve<IPrefrencesService>().GetSecureAsync("GUID")))
                {
                    await GenerateGUID();
                }

                return await PerformAesEncryption(data);
            }
            catch (Exception e)
            {
            }
            // Reached when any step throws. For example, a null data value makes Encoding.GetBytes
            // throw ArgumentNullException, and Encrypt returns null.
            return null;
        }

        /// <summary>
        /// performs the AES encryption.
        /// </summary>
        /// <returns>Encrypted string.</returns>
        /// <param name="clearText">Plain Text.</param>
        public async Task<string> PerformAesEncryption(string clearText)
        {

            string _guid = await IocHelper.Resolve<IPrefrencesService>().GetSecureAsync("GUID");

            if (string.IsNullOrWhiteSpace(_guid))
            {
                _guid = await GenerateGUID();
            }

            // Encoding.Unicode is UTF-16LE, two bytes per character, so "ab" becomes 4 bytes;
            // decryption must decode with the same encoding.
            byte[] clearBytes = Encoding.Unicode.GetBytes(clearText);
            var encryptedText = string.Empty;
            try
            {
                using (var encryptor = Aes.Create())
                {
                    // The derivation is a stream: the first 32 bytes become the AES-256 key and
                    // the next 16 the IV. Decryption must read them in the same order to get the
                    // same pair.
                    Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(_guid, Encoding.ASCII.GetBytes(Salt));
                    encryptor.Key = pdb.GetBytes(32);
                    encryptor.IV = pdb.GetBytes(16);
					using (MemoryStream ms = new MemoryStream())
					{
						using (var cs = new CryptoStream(ms, encryptor.CreateEncryptor(), CryptoStreamMode.Write))
						{
							cs.Write(clearBytes, 0, clearBytes.Length);
							// Closing flushes the final padded block into ms before ToArray;
							// without it the last block is lost. With the default PKCS7 padding, 4
							// plaintext bytes become one 16-byte block, which is 24 Base64
							// characters.
							cs.Close();
						}
						encryptedText = Convert.ToBase64String(ms.ToArray());
						return encryptedText;
					}
				}
            }
            catch (Exception e)
            {
            }
            // Reached only when encryption throws, giving an empty string.
            return encryptedText;
        }

        /// <summary>
        /// Decrypt the specified encryptedData.
        /// </summary>
        /// <returns>The decrypted string.</returns>
        /// <param name="encryptedData">Encrypted data.</param>
        public async Task<string> Decrypt(string encryptedData)
        {
            try
            {
                // Unlike Encrypt, no GUID is generated here, since a new one could not decrypt
                // anything encrypted earlier.
                if (string.IsNullOrWhiteSpace(await IocHelper.Resolve<IPrefrencesService>().GetSecureAsync("GUID")))
                {
                    return string.Empty;
                }

                // Null or empty input skips decryption and falls through to return null.
                if (!string.IsNullOrEmpty(encryptedData))
                {
                    return await PerformAesDecryption(encryptedData);
                }
            }
            catch (Exception e)
            {
            }

            // Null for empty input or any exception; empty string for a missing GUID.
            return null;
        }

        /// <summary>
        /// Performs the AES decryption.
        /// </summary>
        /// <returns>Decrypted string.</returns>
        /// <param name="cipherText">Encrypted text.</param>
        public async Task<string> PerformAesDecryption(string cipherText)
        {
            string returnedCipherText = string.Empty;
            try
            {
                // Checked again because this method is public and may be called without Decrypt.
                string guid = await IocHelper.Resolve<IPrefrencesService>().GetSecureAsync("GUID");

                if (string.IsNullOrWhiteSpace(guid))
                {
                    return string.Empty;
                }

                // Text that is not valid Base64 throws FormatException, caught below, so the
                // result is an empty string.
                var cipherTextbytes = Convert.FromBase64String(cipherText);

                using (var encryptor = Aes.Create())
                {
                    Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(guid, Encoding.ASCII.GetBytes(Salt));
                    encryptor.Key = pdb.GetBytes(32);
                    encryptor.IV = pdb.GetBytes(16);

					using (MemoryStream ms = new MemoryStream())
					{
						using (var cs = new CryptoStream(ms, encryptor.CreateDecryptor(), CryptoStreamMode.Write))
						{
							cs.Write(cipherTextbytes, 0, cipherTextbytes.Length);
							// Closing processes the final block and strips padding. A wrong key or
							// corrupted data can throw CryptographicException here, which also
							// yields an empty string.
							cs.Close();
						}
						returnedCipherText = Encoding.Unicode.GetString(ms.ToArray());
						return returnedCipherText;
					}
				}
            }
            catch (Exception e)
            {
            }

            return returnedCipherText;
        }
        #endregion
    }
}
