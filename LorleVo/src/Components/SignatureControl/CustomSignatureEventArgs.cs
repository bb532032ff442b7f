using System;

namespace LorleVo.Components.SignatureControl
{
    /// <summary>
    /// Carries the signature drawn so far as PNG bytes.
    /// </summary>
    public class CustomSignatureEventArgs : EventArgs
    {
        public CustomSignatureEventArgs(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; private set; }
    }
}
