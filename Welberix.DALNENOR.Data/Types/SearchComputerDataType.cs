namespace Welberix.DALNENOR.Data.Types
{ 
	/// <summary>
	///  Store the type of attached data.
	/// </summary>
	public class SearchComputerDataType
	{
  	/// <summary>
  	/// Stored as ints, so keep the values unchanged.
  	/// </summary>
  	public const int None = 0;
		public const int CryptoKey = 1;
    public const int ClientLog = 2;
    public const int LookIn = 3; 
	}
}
