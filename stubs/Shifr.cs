// Stand-in for Shifr, which decrypts a key that the game hides: nothing is decoded here, the text comes back as it was given.
namespace Shifr
{
	public class Program
	{
		public static string DeShifrovka(string cipherText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
		{
			return cipherText;
		}
	}
}
