/*
 * Converts strings to and from uppercase hex text with DES, using one fixed string as both key and
 * IV; Decrypt reverses Encrypt only when both run under the same Default code page.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace Sys.User
{
	public class EnCode
	{
        public EnCode()
        {
        }
	
			
		/// <summary>
		/// Used for both Key and IV, so its ASCII bytes must number exactly 8, the DES key and
		/// block size, or the assignment throws.
		/// </summary>
		private static string sKey ="CHANGEME";
		/// <summary>
		///使用window的DES加密方法(DESCryptoServiceProvider)
		/// </summary>
		/// <param name="pToEncrypt">待加密的字符串</param>
		/// <returns>加密后的字符串</returns>
		public static string Encrypt(string pToEncrypt)
		{
			DESCryptoServiceProvider des = new DESCryptoServiceProvider();
			byte[] inputByteArray = System.Text.Encoding.Default.GetBytes(pToEncrypt);
			des.Key = System.Text.Encoding.ASCII.GetBytes(sKey);
			des.IV  = System.Text.Encoding.ASCII.GetBytes(sKey);
			MemoryStream ms = new MemoryStream();
			CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
			cs.Write(inputByteArray, 0, inputByteArray.Length);
			cs.FlushFinalBlock();
			StringBuilder ret = new StringBuilder();       
                    
			foreach(byte b in ms.ToArray())       
			{         
				// Each ciphertext byte becomes two hex digits; DES pads to 8-byte blocks, so e.g.
				// a 5-byte input gives one block and 16 characters.
				ret.AppendFormat("{0:X2}", b);       
			}      
			return ret.ToString();	
			
		}

		/// <summary>
		/// 使用window的DES解密方法(DESCryptoServiceProvider)
		/// </summary>
		/// <param name="pToDecrypt">待解密的字符串</param>
		/// <returns>解密后的字符串</returns>
		public static string Decrypt(string pToDecrypt)
		{
			DESCryptoServiceProvider des = new DESCryptoServiceProvider();

			// Reads two hex digits per byte; a trailing odd character is ignored and non-hex text
			// throws FormatException.
			byte[] inputByteArray = new byte[pToDecrypt.Length/2];
			for(int x=0;x<pToDecrypt.Length/2;x++){
				//先获取pToDecrypt里以字节为单位的值(0x78 = 120)
				//再把120存储在sByte字节中(inputByteArray[0] = 0x78)
				//这样就把连续的2个字符存储在1个byte中
				int i = (Convert.ToInt32(pToDecrypt.Substring(x * 2, 2),16));
				inputByteArray[x]=(byte)i;
			}

			des.Key = System.Text.Encoding.ASCII.GetBytes(sKey);
			des.IV  = System.Text.Encoding.ASCII.GetBytes(sKey);
			MemoryStream ms = new MemoryStream();      
			CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);      
			cs.Write(inputByteArray, 0, inputByteArray.Length );       
			// Removes the padding and throws CryptographicException when the data is not whole
			// blocks or the padding does not match.
			cs.FlushFinalBlock();      

			return System.Text.Encoding.Default.GetString(ms.ToArray());
			
		}
	}
}
