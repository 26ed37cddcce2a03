/*
 * Checks that Public's site values come from the test host's app settings.
 */
using Xunit;
namespace Sys.Tests
{
	public class PublicTests
	{
		[Fact]
		public void SiteSettingsComeFromAppSettings()
		{
			Assert.Equal("深圳", Public.Location);
			Assert.Equal("5306", Public.LogisticCode);
			Assert.Equal("CHN", Public.OrignCountry);
		}
	}
}
