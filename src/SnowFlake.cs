using OpenGLES;

namespace SnowStormOGL
{
    /// <summary>
    /// One sprite particle with position, velocity and spin, moved by Update and drawn by Render.
    /// </summary>
    public class SnowFlake
    {
        /// <summary>
        /// Constructor for a SnowFlake class
        /// </summary>
        public SnowFlake(BitmapTexture texture, Vector3f location, Vector3f speed, float rotationSpeed)
        {
            this.texture = texture;
            this.Location = location;
            this.speed = speed;
            this.rotation = 0.0f;
            this.rotationSpeed = rotationSpeed;
        }

        //State of SnowFlake, There are two states : Visible, Invisible.
        public int Status;

        /// <summary>
        /// This repersents the location of the current particle
        /// </summary>
        public Vector3f Location;

        /// <summary>
        /// The speed property gets and sets the speed of the current snow particle.
        /// Vectors that represent the acceleration and direction of the snow.
        /// </summary>
        public Vector3f speed;


        public Vector3f Speed
        {
            get { return this.speed; }
            set { this.speed = value; }
        }


        private BitmapTexture texture;
        private float rotation;
        private float rotationSpeed;

        /// <summary>
        /// The rotationSpeed property gets and sets the rotation speed (in revolutions per second).
        /// speed of particle rotation
        /// </summary>
        public float RotationSpeed
        {
            get { return this.rotationSpeed; }
            set { this.rotationSpeed = value; }
        }

        /// <summary>
        /// Renders the snow particle
        /// </summary>
        public void Render()
        {
            // Push and pop keep this flake's translate and spin out of the next flake's matrix.
            // Rotatef spins about Z, taking the angle in degrees.
            gl.PushMatrix();
            gl.Translatef(Location.X, Location.Y, Location.Z);
            gl.Rotatef(rotation, 0.0f, 0.0f, 1.0f);
            texture.DrawCenteredSprite();
            gl.PopMatrix();
        }

        /// <summary>
        /// Updates the current snow particle according to the passed time and velocity
        /// </summary>
        public void Update(float elapsed)
        {
            // rotation is never wrapped, so it keeps growing with running time.
            this.rotation += (this.rotationSpeed * elapsed);
            // Moves by velocity times elapsed: a speed of (10, -20, 0) over 0.5 moves the flake by
            // (5, -10, 0).
            this.Location += speed.Scale(elapsed);
        }
    }

}
