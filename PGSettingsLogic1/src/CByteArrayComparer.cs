/*
 * Lets byte arrays serve as hash keys by their content: equality is delegated to CComparer.Equals,
 * and the hash mixes the array length with each byte.
 */
using System.Collections.Generic;

// http://stackoverflow.com/questions/1406933/why-cant-hashsetbyte-contains-a-byte-array-when-dictionarybyte-byte-can
namespace PGSettingsLogic1
  {
  public class CByteArrayComparer : IEqualityComparer<byte[]>
    {
    public bool Equals(byte[] iX, byte[] iY)
      {
      
      return AIPortableService2.CComparer.Equals(iX, iY);
      
      }

    public int GetHashCode(byte[] iValue)
      {
      int lResult = 0;

      // A null array hashes to 0, and so does an empty one.
      if (iValue != null)
        {
        lResult = iValue.Length;

        foreach (byte lByte in iValue)
          {
          // Addition binds tighter than XOR, so each step is (byte * 33) ^ hash; for {1}, the hash
          // goes from length 1 to 33 ^ 1 = 32.
          lResult = (lByte << 5) + lByte ^ lResult;
          }
        }  

      return lResult;
      }



    }
  }
