namespace Welberix.Crypto
{
    public partial class CAESCryptography
    {
        private void DisposeManaged()
        {
            DisposeNative();
        }

        private unsafe void DisposeNative()
        {
            Module1.delete(m_pAES);
            Module1.delete(m_pCrypto);
            m_pAES = null;
            m_pCrypto = null;
        }
    }
}
