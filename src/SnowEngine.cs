using System;
using OpenGLES;

namespace SnowStormOGL
{
    class SnowEngine
    {
        #region render parameters

        int count;
        SnowFlake[] snowFlakes;
        Random rand;
        BitmapTexture snowflakeTexture;
        float radius;
        Frustum frustum;
        float countdown=0;

        /// <summary>
        ///计算天空和大地交界处的转换因子。
        /// </summary>
        float diffX, diffY;


        
        public static readonly int VISIBLE = 0;
        public static readonly int INVISIBLE=1;
        #endregion

        #region external parameters

        Vector3f gravity;
        /// <summary>
        /// 风的方向。
        /// </summary>
        Vector3f wind;

        /// <summary>
        /// 获取或设置倒计时参数，使t1=t2时刻会有重力作用，使雪花会形成一个空间面。
        /// </summary>
        public float CountDown
        {
            get { return countdown; }
            set { 
                // Restarts the burst by giving every flake an upward speed (Y 100..149, X and Z
                // -50..49). Init must run first.
                this.countdown = value;
                for (int i = 0; i < snowFlakes.Length; i++)
                {
                    snowFlakes[i].speed=new Vector3f(rand.Next(-50, 50), rand.Next(100,150), rand.Next(-50, 50));
                }
            }
        }

        #endregion

        /// <summary>
        /// Generates a new SnowEngine passed the number of snow particles and the texture to render with
        /// <para>
        /// 由粒子的数量，渲染的纹理和摄像机的平台构建一个雪的引擎。
        /// </para>
        /// </summary>
        /// <param name="count"></param>
        /// <param name="snowflakeTexture"></param>
        public SnowEngine(int count, BitmapTexture snowflakeTexture,Frustum frustum)
        {
            this.count = count;
            this.snowflakeTexture = snowflakeTexture;
            this.radius=snowflakeTexture.Width/2f;
            this.frustum = frustum;
            // With near at Z=-300, far at Z=-1000 and edges meeting at the origin, an edge lies at
            // X = diffX * depth / 700. For example, diffX 700 at Z=-500 gives ±500.
            diffX = frustum.ftr.X - frustum.ntr.X;
            diffY = frustum.ftl.Y - frustum.ntl.Y;
            this.rand = new Random();
        }
        /// <summary>
        /// Generates the snow particles and defines there start positioning and velocities
        /// </summary>

        public void Init()
        {
            this.snowFlakes = new SnowFlake[count];      
            for (int i = 0; i < count; i++)
            {
                snowFlakes[i] = generateSnowflake();
            }
            countdown = 5;
        }

        /// <summary>
        /// produces a snow flake
        /// </summary>
        /// <returns>A snowFlake</returns>
        private SnowFlake generateSnowflake()
        {
            //注意场景的边界：天空和陆地之间以及左边栏和右边栏的界限。
            Vector3f location=new Vector3f(rand.Next(-50,50),rand.Next(-50,50),rand.Next(-999,-301));

            // Next excludes the upper bound, so X and Y fall in -50..49 and Z in -999..-302,
            // inside the -300..-1000 slab.
            Vector3f speed = new Vector3f(rand.Next(-50, 50), rand.Next(-50, 50), rand.Next(-50,50));
            SnowFlake flake = new SnowFlake(this.snowflakeTexture, location, speed, rand.Next(5, 20));

            return flake;
        }


        /// <summary>
        /// Renders the snow particles
        /// </summary>
        public void Render()
        {
            for (int i = 0; i < count; i++)
            {
                 snowFlakes[i].Render();
            }
        }

        /// <summary>
        /// Updates the snow particles 
        /// </summary>
        /// <param name="elapsed">Time passed since last frame</param>
        /// <param name="gVector">Gravity Vector</param>
        public void Update(float elapsed,Vector3f gVector)
        {
            Vector3f zaxis=Vector3f.Zero;
            countdown -= elapsed;
            // Clamped so the countdown stops at zero; the burst test below uses the same
            // threshold.
            if (countdown <0.0001f) countdown = 0.0f;
            for (int i = 0; i < count; i++)
            {
                // Location before this frame's move, used for the swirl axis.
                Vector3f oldLocation=snowFlakes[i].Location.Scale(1F);
          
                snowFlakes[i].Update(elapsed);

                //雪花改变方向。
                rand.NextDouble();
                // Tilt steers the flake. Y enters with the opposite sign, and Z at one fifth
                // strength.
                snowFlakes[i].speed.X += gVector.X * elapsed;
                snowFlakes[i].speed.Y -= gVector.Y * elapsed;
                snowFlakes[i].speed.Z += gVector.Z * elapsed / 5;

                //t1-t2阶段有重力作用。
                float groundHeight = (-snowFlakes[i].Location.Z - 300) * (3f / 7);
                // Only during the burst: push along the old location crossed with
                // (0, groundHeight/2, old Z), scaled by the remaining countdown so it fades out.
                if (countdown >0.0001f)
                {
                    zaxis.Z = oldLocation.Z;
                    zaxis.Y = groundHeight/2;
                    Vector3f swirl = oldLocation.CrossProduct(zaxis).Normalize();
                    snowFlakes[i].speed += swirl * countdown * 2;
                }

                // Left, right and top use half the radius as margin; the near and far planes use the full
                // radius.
                float margin = radius / 2;
                //近距离的左边界判断。
                if (frustum.LeftPlane.distance(snowFlakes[i].Location) < margin)
                {
                    // Bounce by reversing and halving the speed across the edge, then set the
                    // flake just inside it.
                    snowFlakes[i].speed.X *= -0.5f;
                    snowFlakes[i].Location.X = diffX * (snowFlakes[i].Location.Z / 700) + radius;

                }

                //近距离的右边界判断。
                if (frustum.RightPlane.distance(snowFlakes[i].Location) < margin)
                {
                    snowFlakes[i].speed.X *= -0.5f;
                    snowFlakes[i].speed *= 0.95f;
                    snowFlakes[i].Location.X = diffX * (snowFlakes[i].Location.Z / -700) - radius;
                }

                //近远平面的判断。
                if (frustum.NearPlane.distance(snowFlakes[i].Location) < radius ||
                    frustum.FarPlane.distance(snowFlakes[i].Location) < radius)
                {
                    // Snap Z to one radius inside the plane it came near.
                    if (snowFlakes[i].Location.Z > frustum.ntl.Z - radius)
                    {
                        snowFlakes[i].Location.Z = frustum.ntl.Z - radius;
                    }
                    if (snowFlakes[i].Location.Z < frustum.ftl.Z + radius)
                    {
                        snowFlakes[i].Location.Z = frustum.ftl.Z + radius;
                    }

                    snowFlakes[i].speed.Z *= -0.5f;
                }

                //近距离的上边界处理。
                //左右边界上先反向运动，再下落。
                if (frustum.TopPlane.distance(snowFlakes[i].Location) < margin)
                {
                    snowFlakes[i].speed.Y *= -0.5f;
                    snowFlakes[i].speed *= 0.95f;
                    snowFlakes[i].Location.Y = diffY * (snowFlakes[i].Location.Z / -700) - radius;
                }

                //近距离的下边界判断。
                float dis = frustum.BottomPlane.distance(snowFlakes[i].Location);       
                // Raised by groundHeight, so flakes settle on the ground that rises with depth, not
                // on the plane.
                if (dis < groundHeight + margin)
                {
                    snowFlakes[i].speed.Y *= -0.5f;
                    snowFlakes[i].speed *= 0.95f;
                    snowFlakes[i].Location.Y = diffY * (snowFlakes[i].Location.Z / 700) + radius+groundHeight;
                }
            }
        }
    }
}
