using Xunit;

namespace Game.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void Md5HashesAndVerifies()
        {
            string hash = MD5Hash.Get("abc");
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", hash.ToLowerInvariant());
            Assert.True(MD5Hash.Verify("abc", hash));
            Assert.False(MD5Hash.Verify("abd", hash));
        }
    }
}
