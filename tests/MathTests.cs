using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Utils.Math: fitting a picture to a frame, and where two lines cross.
    /// </summary>
    public class MathTests
    {
        /// <summary>
        /// The side that fills first limits the scale; both Intersection overloads find where y = 2x
        /// and y = -x + 3 cross, and parallel lines give no number.
        /// </summary>
        [Fact]
        public void FitMultiplierAndIntersection()
        {
            Assert.Equal(2f, Utils.Math.FitMultiplier(100, 50, 300, 100));
            Assert.Equal(0.5f, Utils.Math.FitMultiplier(800, 400, 400, 600));
            var rising = new Utils.Math.Line(0, 0, 2, 4);
            var falling = new Utils.Math.Line(new Vector2(0, 3), new Vector3(3, 0, 9));
            Assert.Equal(new Vector2(1, 2), Utils.Math.Intersection(rising, falling));
            Utils.Math.Intersection(falling, rising, out Vector2 point);
            Assert.Equal(new Vector2(1, 2), point);
            Assert.False(float.IsFinite(Utils.Math.Intersection(rising, new Utils.Math.Line(0, 1, 1, 3)).x));
        }
    }
}
