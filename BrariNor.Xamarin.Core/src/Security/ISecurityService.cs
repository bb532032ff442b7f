using System.Threading.Tasks;

namespace BrariNor.Xamarin.Core.Security
{
    /// <summary>
    /// Security interface
    /// </summary>
    public interface ISecurityService
    {
        /// <summary>
        /// Encryptions the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        Task<string> Encrypt(string data);

        /// <summary>
        /// Performs the AES encryption.
        /// </summary>
        /// <param name="clearText">The clear text.</param>
        Task<string> PerformAesEncryption(string clearText);

        /// <summary>
        /// Decryptions the specified encrypted data.
        /// </summary>
        /// <param name="encryptedData">The encrypted data.</param>
        Task<string> Decrypt(string encryptedData);

        /// <summary>
        /// Performs the AES decryption.
        /// </summary>
        /// <param name="cipherText">The cipher text.</param>
        Task<string> PerformAesDecryption(string cipherText);
    }
}
