// Stand-in for the OpenGL ES binding library the program was written against, which can't be had:
// the view frustum of a perspective camera, its corners and its six planes.
using System;

namespace OpenGLES
{
    /// <summary>A plane whose normal points into the view.</summary>
    public class Plane
    {
        Vector3f normal;
        float d;

        /// <summary>The plane through point with the given unit normal.</summary>
        public Plane(Vector3f normal, Vector3f point)
        {
            this.normal = normal;
            d = -Dot(normal, point);
        }

        /// <summary>Signed distance of p from the plane, positive on the side inside the view.</summary>
        public float distance(Vector3f p)
        {
            return Dot(normal, p) + d;
        }

        internal static float Dot(Vector3f a, Vector3f b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }
    }

    public class Frustum
    {
        float nearD, farD, nw, nh, fw, fh;

        public Vector3f ntl, ntr, ftl, ftr;
        public Plane LeftPlane, RightPlane, TopPlane, BottomPlane, NearPlane, FarPlane;

        /// <summary>angle is the vertical view angle in degrees, ratio is width / height.</summary>
        public void setCamInternals(float angle, float ratio, float nearD, float farD)
        {
            this.nearD = nearD;
            this.farD = farD;
            float tang = (float)Math.Tan(angle * Math.PI / 360);
            nh = nearD * tang;
            nw = nh * ratio;
            fh = farD * tang;
            fw = fh * ratio;
        }

        /// <summary>p is the camera position, l the point it looks at and u the up direction.</summary>
        public void setCamDef(Vector3f p, Vector3f l, Vector3f u)
        {
            Vector3f z = (p + l * -1).Normalize();   // points backward, away from the view
            Vector3f x = u.CrossProduct(z).Normalize();
            Vector3f y = z.CrossProduct(x);

            Vector3f nc = p + z * -nearD;
            Vector3f fc = p + z * -farD;
            ntl = nc + y * nh + x * -nw;
            ntr = nc + y * nh + x * nw;
            Vector3f nbl = nc + y * -nh + x * -nw;
            Vector3f nbr = nc + y * -nh + x * nw;
            ftl = fc + y * fh + x * -fw;
            ftr = fc + y * fh + x * fw;

            NearPlane = new Plane(z * -1, nc);
            FarPlane = new Plane(z, fc);
            TopPlane = new Plane((ntl + p * -1).CrossProduct(ntr + p * -1).Normalize(), p);
            BottomPlane = new Plane((nbr + p * -1).CrossProduct(nbl + p * -1).Normalize(), p);
            LeftPlane = new Plane((nbl + p * -1).CrossProduct(ntl + p * -1).Normalize(), p);
            RightPlane = new Plane((ntr + p * -1).CrossProduct(nbr + p * -1).Normalize(), p);
        }
    }
}
