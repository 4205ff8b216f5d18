using System.Text;
using pac8026WNet;
using Xunit;

namespace tests
{
    [Collection("native")]
    public class pac8026WTests
    {
        [Fact]
        public void Arr2Str_DecodesUtf16Buffer()
        {
            Assert.Equal("i-8026W DIO", pac8026W.Arr2Str(Encoding.Unicode.GetBytes("i-8026W DIO")));
        }
    }
}
