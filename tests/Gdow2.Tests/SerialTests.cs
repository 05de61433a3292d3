using Xunit;

namespace Gdow2.Tests
{
	public class SerialTests
	{
		[Fact]
		public void SerialDependsOnProcessorIdAndKey()
		{
			var serial = Serial.MakePassword("BFEBFBFF000906EA", "test");
			Assert.Equal(serial, Serial.MakePassword("BFEBFBFF000906EA", "test"));
			Assert.NotEqual(serial, Serial.MakePassword("BFEBFBFF000906EB", "test"));
			Assert.NotEqual(serial, Serial.MakePassword("BFEBFBFF000906EA", "other"));
		}
	}
}
