/*
 * Checks the CommonUtils string and path helpers; the assembly attribute runs all tests serially.
 */
using CommonUtils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class UtilsTests
{
	[Fact]
	public void StringAndPathHelpers()
	{
		// Each character becomes two bytes, low byte first; conversion stops at the first NUL.
		Assert.Equal(new byte[] { (byte)'a', 0, (byte)'b', 0 }, Utils.StrToByteArray("ab"));
		Assert.Equal(System.IO.Path.Combine(System.Environment.CurrentDirectory, "x"), Utils.GetFullPath("x"));
		Assert.Equal("", Utils.GetFullPath(""));
		Assert.Equal("ab", Utils.StringZToString(new char[] { 'a', 'b', '\0', 'c' }));
		Assert.Equal("abc", Utils.StringZToString("abc"));
	}
}
