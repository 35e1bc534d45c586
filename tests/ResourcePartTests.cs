using Xunit;

namespace Tests
{
    public class ResourcePartTests
    {
        [Fact]
        public void ABitmapOfAResourcePartIsReadThroughItsResourcesClass()
        {
            System.Drawing.Bitmap bmp = ClarityContent.Properties.Resources.arc;
            Assert.NotNull(bmp);
            Assert.True(bmp.Width > 0);
        }
    }
}
