/*
 * Runs the snow engine directly against the form's view frustum. It checks that flakes never leave
 * the frustum and come to rest on a ground that rises with depth. It also checks that they bounce
 * back from every edge and get clear of the margin near an edge instead of sticking there.
 */
using OpenGLES;
using Xunit;

namespace SnowStormOGL.Tests
{
    public class SnowfallTests
    {
        /// <summary>
        /// A point counts as inside only when its distance to all six planes is zero or more, which
        /// needs every plane's normal to point into the view.
        /// </summary>
        static void AssertInside(Frustum frustum, Vector3f p)
        {
            foreach (Plane plane in new[] { frustum.LeftPlane, frustum.RightPlane, frustum.TopPlane, frustum.BottomPlane, frustum.NearPlane, frustum.FarPlane })
                Assert.True(plane.distance(p) >= 0, "flake inside the view at " + p.X + " " + p.Y + " " + p.Z);
        }

        [Fact]
        public void FlakesStayInsideTheViewAndSettleOnTheGround()
        {
            Window.With(form =>
            {
                SnowEngine engine = Window.Get<SnowEngine>(form, "engine");
                Frustum frustum = Window.Get<Frustum>(form, "frustum");
                SnowFlake[] flakes = Window.Get<SnowFlake[]>(engine, "snowFlakes");
                // 1500 steps of 0.04 s give 60 s of fall with the sensor at rest, checked after
                // every step.
                for (int step = 0; step < 1500; step++)
                {
                    engine.Update(0.04f, new Vector3f(0, 9.8f, 0));
                    foreach (SnowFlake flake in flakes)
                        AssertInside(frustum, flake.Location);
                }
                foreach (SnowFlake flake in flakes)
                {
                    // The ground rises with depth: 0 above the bottom plane at the near plane, 300 at the far one.
                    float ground = (-flake.Location.Z - 300) * (3f / 7);
                    // At z -650 the ground is 150, so the distance to the bottom plane must lie
                    // between 135 and 190.
                    Assert.InRange(frustum.BottomPlane.distance(flake.Location), ground * 0.9f, ground + 40);
                }
            });
        }

        [Fact]
        public void EachEdgeTurnsAFlakeBack()
        {
            Window.With(form =>
            {
                SnowEngine engine = Window.Get<SnowEngine>(form, "engine");
                Frustum frustum = Window.Get<Frustum>(form, "frustum");
                // Only the first flake is placed by hand. The test relies on SnowFlake being a
                // reference type, since it sets fields on the value taken from the array.
                SnowFlake flake = Window.Get<SnowFlake[]>(engine, "snowFlakes")[0];
                // Init leaves a countdown of 5, so it is zeroed before the hand-placed cases run.
                Window.Set(engine, "countdown", 0f);
                // Past each edge at depth 500 (right edge x 155, top y 207), or past the near and far planes, moving out.
                Vector3f[,] cases = {
                    { new Vector3f(-200, 0, -500), new Vector3f(-30, 0, 0) },
                    { new Vector3f(200, 0, -500), new Vector3f(30, 0, 0) },
                    { new Vector3f(0, 250, -500), new Vector3f(0, 30, 0) },
                    { new Vector3f(0, -250, -500), new Vector3f(0, -30, 0) },
                    { new Vector3f(0, 0, -290), new Vector3f(0, 0, 30) },
                    { new Vector3f(0, 0, -1010), new Vector3f(0, 0, -30) },
                };
                for (int i = 0; i < cases.GetLength(0); i++)
                {
                    flake.Location = cases[i, 0];
                    flake.speed = cases[i, 1];
                    // One short step of 0.01 s with a zero reading must bring the flake back
                    // inside and also reverse its speed along the way it was leaving, shown by a
                    // negative dot product.
                    engine.Update(0.01f, Vector3f.Zero);
                    AssertInside(frustum, flake.Location);
                    Vector3f outward = cases[i, 1], now = flake.speed;
                    Assert.True(outward.X * now.X + outward.Y * now.Y + outward.Z * now.Z < 0, "case " + i + " turned back");
                }

                // A few units inside the near plane (z -299), the far plane (z -999) and the right edge, drifting out: the flake
                // must leave the margin, not stay trapped there.
                cases = new Vector3f[,] {
                    { new Vector3f(0, 0, -302), new Vector3f(0, 0, 1) },
                    { new Vector3f(0, 0, -996), new Vector3f(0, 0, -1) },
                    { new Vector3f(153, 0, -500), new Vector3f(1, 0, 0) },
                };
                Plane[] edges = { frustum.NearPlane, frustum.FarPlane, frustum.RightPlane };
                for (int i = 0; i < edges.Length; i++)
                {
                    flake.Location = cases[i, 0];
                    flake.speed = cases[i, 1];
                    // 20 steps of 0.04 s give 0.8 s to get at least 8 units clear of that plane.
                    for (int step = 0; step < 20; step++)
                        engine.Update(0.04f, Vector3f.Zero);
                    Assert.True(edges[i].distance(flake.Location) >= 8, "case " + i + " left the edge");
                }
            });
        }
    }
}
