/*
 * Encrypt must yield uppercase hex byte pairs that differ for a different input and that Decrypt
 * turns back.
 */
using Sys.User;
using Xunit;
namespace Sys.Tests
{
	public class EnCodeTests
	{
		[Fact]
		public void EncryptGivesHexThatDecrypts()
		{
			string secret = EnCode.Encrypt("仓库 sa");
			Assert.Matches("^([0-9A-F]{2})+$", secret);
			Assert.NotEqual(EnCode.Encrypt("仓库 sb"), secret);
			Assert.Equal("仓库 sa", EnCode.Decrypt(secret));
		}
	}
}
