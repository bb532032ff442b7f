using System.Threading.Tasks;
using Xamarin.Forms;

namespace Peldavik.Xamarin.Core.Security
{
    /// <summary>
    /// Encrypts and decrypts data, to make it multi plateform
    /// </summary>
    public interface ISecurityService
    {
       /// <summary>
       /// Both methods are asynchronous because platform key stores may need async access.
       /// </summary>
       Task<string> Encrypt(string data);
       /// <summary>
       /// Accepts only text produced by Encrypt.
       /// </summary>
       Task<string> Decrypt(string encryptedData);
    }
}
