using Agilent.B1500.Analysis.Methods;
using Xunit;

namespace Agilent.B1500.Analysis.Methods.Tests
{
	public class ScalingTests
	{
		[Fact]
		public void RangeIntersectAndUnionFollowTheBounds()
		{
			RangeD plus = new RangeD(0, double.MaxValue);
			RangeD range = RangeD.Intersect(plus, new RangeD(-2, 5));
			Assert.Equal(0, range.Min);
			Assert.Equal(5, range.Max);
			Assert.True(RangeD.Intersect(new RangeD(1, 2), new RangeD(3, 4)).Empty);
			RangeD union = RangeD.Union(new RangeD(-1, 2), new RangeD(1, 4));
			Assert.Equal(-1, union.Min);
			Assert.Equal(4, union.Max);
			Assert.Equal(-4, RangeD.Invert(new RangeD(1, 4)).Min);
		}
	}
}
