/*
 * Runs a snow scene on an OpenGL ES surface created through EGL, driven by an HTC G-sensor. The
 * constructor sets up GL, which also builds the frustum, then loads the sprite textures and starts
 * the game; that order matters because the snow engine is created from both. A 40 ms timer reads
 * the sensor, feeds a force to the snow engine and invalidates the form. The form is then
 * repainted and its buffers swapped. A click either closes the form or restarts the game, and
 * closing the form tears down the EGL objects.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using OpenGLES;
using GSensorSDK;

namespace SnowStormOGL
{
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		EGLDisplay myDisplay;
		EGLSurface mySurface;
		EGLContext myContext;

		float zpos = 200.0f;
		float direction = 0.1f;

		int startTime;
		/// <summary>
		/// Tick counts in milliseconds from Environment.TickCount, used to turn elapsed time into
		/// seconds for updates and frames.
		/// </summary>
		int lastUpdate;
		int lastRender;

		bool showTitle;
		Random rnd;
		SnowEngine engine;
		float xpos, ypos, xrot, yrot;
		float angle;

		BitmapTexture titleTexture, treeTexture, snowmanTexture, snowflakeTexture;
		BitmapTexture[,] landscapeTexture;
		Vector3f[] treePositions;
		HTCGSensor HTCSensor = new HTCGSensor();
		GVector gvec, oldVec;
		int treeCount;
		/// <summary>
		/// Built by gluPerspective during InitGl and handed to the snow engine in InitGame, so
		/// InitGl must run first.
		/// </summary>
		Frustum frustum;

		
		public static string fullAppName = System.Reflection.Assembly.GetCallingAssembly().GetName().CodeBase;
		public static string fullAppPath = System.IO.Path.GetDirectoryName(fullAppName);

		/// <summary>
		/// Sky quad at z = -999, just inside the far plane of 1000, drawn as a triangle fan.
		/// </summary>
		private static readonly float[] background = new float[] {
			 3000, -100, -999,
			 3000,  800, -999,
			-3000,  800, -999,
			-3000, -100, -999
		};

		/// <summary>
		/// One RGBA colour per background vertex: white at the bottom corners (y = -100) and blue
		/// at the top (y = 800), so the sky fades from white at the horizon to blue.
		/// </summary>
		private static readonly float[] backgroundColors = new float[] {
			1, 1, 1, 1,
			0.1f, 0.1f, 1, 1,
			0.1f, 0.1f, 1, 1,
			1, 1, 1, 1
		};


		#region Constructors and Misc
		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//Connect with Opengl ES
			InitGl();
			
			Loadtextures();

			showTitle = true;

			//Initiate game
			InitGame();
		}
			
        
		/// <summary>
		/// Initiates the game, and resets the starting time.
		/// </summary>
		private void InitGame() {
			// startTime drives the five-second title display; showTitle is only set true in the
			// constructor, so a restart resets the timer but does not show the title again.
			lastRender = Environment.TickCount;
			startTime = lastRender;
			rnd = new Random();

			if (engine == null)
			{
				// The engine is created only once with 200 as its first argument; later restarts
				// reuse it and only call Init.
				engine = new SnowEngine(200, snowflakeTexture, frustum);
			}

			engine.Init();
			
			InitTrees();
			oldVec = HTCSensor.GetGVector();
			lastUpdate = Environment.TickCount;
		}

		private void InitTrees()
		{
			// Random.Next excludes its upper bound, so 5 to 10 trees.
			treeCount = rnd.Next(5, 11);
			treePositions = new Vector3f[treeCount];
			float fov = (float) Math.PI / 4;
			float aspect = (float) ClientSize.Width / ClientSize.Height;
			float depth;
			

			for (int i = 0; i < treeCount; i++) {
				// Depths run from 450 to 999, between the near (300) and far (1000) clip planes.
				depth = rnd.Next(450, 1000); // Horizontal depth
				// Full visible height at this depth for a 45° field of view, e.g. depth 600 gives
				// h = 2·tan(22.5°)·600 ≈ 497.
				float h = (float)(2*Math.Tan(fov/2) * depth); //***here we calculate at "what height" we need to place the tree in "that particular depth".
				int w = (int)(h * aspect); // Visible scene width
				// With a 240x320 client (aspect 0.75) and h ≈ 497, w = 372, so x falls in [-186,
				// 186).
				float x = (float)(rnd.Next(w) - w/2.0); // Scene is symmetric, 0=center	(-w/2 is needed to have trees bothside)
				// The snowman is drawn at (150, 0, -500), so near trees on its side are mirrored
				// to the left.
				if (depth < 501 && x > 20) { x *= -1; } //not nice way to place trees behind the snowman...:)
				// Raises the ground with distance, e.g. depth 600 gives (600 - 300) · 3/7 ≈ 128.6.
				float groundHeight = (depth - 300) * (3f/7);
				// Half the visible height down puts the sprite at the bottom edge of the view,
				// which groundHeight then lifts.
				float y =   treeTexture.Height / 2 - h / 2 + groundHeight;
				treePositions[i] = new Vector3f(x, y, -depth);
			}
		}

		
		private void Loadtextures() {
			try {
				titleTexture = BitmapTexture.LoadResource("SnowStormOGL." + "Title.png");
				treeTexture = BitmapTexture.LoadResource("SnowStormOGL." + "tree.png");
				snowmanTexture = BitmapTexture.LoadResource("SnowStormOGL." + "snowman.png");
				snowflakeTexture = BitmapTexture.LoadResource("SnowStormOGL." + "snowflake.png");
			} catch (Exception ex) {
				// Any load failure is fatal: the message is shown and the form closes.
				ShowMessage(true, "Loading Textures", ex.Message);
			}
		}

		private unsafe void InitGl()
		{
			try {				
				myDisplay = egl.GetDisplay(EGLNativeDisplayType.Default);
				int major;
				int minor;
				egl.Initialize(myDisplay, out major, out minor);
                				
				// Up to ten matching configs are requested, but only the first is used.
				EGLConfig[] configs = new EGLConfig[10];
				int[] configParms = {
									(int) All.EGL_RED_SIZE, 5,
									(int) All.EGL_GREEN_SIZE, 6,
									(int) All.EGL_BLUE_SIZE, 5,
									(int) All.EGL_DEPTH_SIZE,16,
									(int) All.EGL_SURFACE_TYPE, 4,
									(int) All.EGL_STENCIL_SIZE, -1,
									(int) All.EGL_NONE, (int) All.EGL_NONE
								 };
				int numConfigs;
				// A failed call or zero matches throws, which the catch below reports as fatal.
				if (!egl.ChooseConfig(myDisplay, configParms, configs, configs.Length, out numConfigs) || (numConfigs < 1)) {
					throw new InvalidOperationException("Unable to choose config.");
				}

				EGLConfig config = configs[0];

				mySurface = egl.CreateWindowSurface(myDisplay, config, this.Handle, null);
				myContext = egl.CreateContext(myDisplay, config, EGLContext.None, null);
				// The context must be current before any gl call below takes effect.
				egl.MakeCurrent(myDisplay, mySurface, mySurface, myContext);
				

				gl.ClearColor(0.999f, 0.999f, 1.0f, 1f);             // Sky Background
				gl.ShadeModel((int)All.GL_SMOOTH);                  // Enables Smooth Color Shading
				gl.ClearDepthf(1);                       // Depth Buffer Setup
				gl.DepthFunc((int)All.GL_LEQUAL);                       // The Type Of Depth Testing
				//*************** ALPHA ,COLOR AND BlendFUNC specials.

				gl.BlendFunc((int)All.GL_SRC_ALPHA, (int)All.GL_ONE_MINUS_SRC_ALPHA);
				gl.Hint((uint)All.GL_PERSPECTIVE_CORRECTION_HINT, (uint)All.GL_NICEST);
				gl.AlphaFunc((int)All.GL_GREATER, 0.1f); // condition for the alpha draw, if alpha<0.1 then is false, so, do not draw
				gl.Enable((int)All.GL_ALPHA_TEST);
				//***************
				gl.MatrixMode((int)All.GL_MODELVIEW); // FOR LIGHT
				gl.LoadIdentity();
				float[] ambD = new float[] { 0.95f, 0.95f, 0.95f, 1.0f };
				float[] difD = new float[] { 0.95f, 0.95f, 0.95f, 1.0f };
				// The fourth component 1 makes this a positional light; with the identity
				// modelview it sits at (0, 1, 0) in eye space.
				float[] posD = new float[] { 0, 1.0f, 0, 1.0f };
				// The arrays are pinned so their addresses stay valid while Lightfv reads them.
				fixed (float* ambient = &(ambD[0]))
				fixed (float* diffuse = &(difD[0]))
				fixed (float* position = &(posD[0]))
				{
					gl.Lightfv((int)All.GL_LIGHT1, (int)All.GL_AMBIENT, ambient);
					gl.Lightfv((int)All.GL_LIGHT1, (int)All.GL_DIFFUSE, diffuse);
					gl.Lightfv((int)All.GL_LIGHT1, (int)All.GL_POSITION, position);
					gl.Enable((int)All.GL_LIGHT1);
					gl.Enable((int)All.GL_LIGHT0);
				}
				//***************
				gl.Enable((int)All.GL_LIGHTING);
				gl.Enable((int)All.GL_DEPTH_TEST);
				// Sets the projection and also creates the frustum that InitGame needs.
				ResizeGLScene();
			} catch (Exception ex) {
				ShowMessage(true, "InitGL", ex.Message);
			}
		}

		private void DestroyOpenGLES()
		{
			// Each step throws on failure, so a failed surface destroy leaves the context and
			// display alive.
			if (!egl.DestroySurface(myDisplay, mySurface))
				throw new Exception("Error while destroying surface.");
			if (!egl.DestroyContext(myDisplay, myContext))
				throw new Exception("Error while destroying context.");
			if (!egl.Terminate(myDisplay))
				throw new Exception("Error while terminating display.");
		}

		private void ResizeGLScene()
		{
			gl.Viewport(ClientRectangle.Left, ClientRectangle.Top,
			                ClientRectangle.Width, ClientRectangle.Height);
			gl.MatrixMode((int)All.GL_PROJECTION);
			gl.LoadIdentity();
			// Near 300 and far 1000 bound every object drawn: trees at 450–999, the title at 455,
			// the snowman at 500 and the sky at 999.
			gluPerspective(45.0f, (float) ClientSize.Width / ClientSize.Height, 300f, 1000f);
			gl.MatrixMode((int)All.GL_MODELVIEW);
			gl.LoadIdentity();
		}

		void gluPerspective(float fovy, float aspect, float zNear, float zFar) {
			frustum = new Frustum();
			frustum.setCamInternals(fovy, aspect, zNear, zFar);
			frustum.setCamDef(new Vector3f(0, 0, 1), new Vector3f(0, 0, -1), new Vector3f(0, 1, 1));

			float r, l, top, bottom;
			// fovy·π/360 is half the field of view in radians; for 45° and zNear 300, top ≈
			// 300·tan(22.5°) ≈ 124.3, and with aspect 0.75, r ≈ 93.2.
			top = zNear * (float)Math.Tan(fovy * 3.1415963f / 360.0);
			bottom = -top;
			r = top * aspect;
			l = -r;
			gl.Frustumf(l, r, bottom, top, zNear, zFar);

		}
		#endregion
		#region Paint and events

		/// <summary>
		/// Left empty so the form does not erase itself with GDI between GL frames.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e) {
		}

		protected override void OnPaint(PaintEventArgs e) {
			DrawGLScene();
			egl.SwapBuffers(myDisplay, mySurface);
			// The timer starts only after the first paint, so updates never run before a frame
			// exists.
			updateTimer.Enabled = true;
		}

		/// <summary>
		/// Draw Scene
		/// </summary>
		private void DrawGLScene()
		{
			int now = Environment.TickCount;
			float delta = (now - lastRender) / 1000.0f;
			lastRender = now;

			if (showTitle)
			{
				float startDelta = (Environment.TickCount - startTime) / 1000.0f;
				// The title disappears once more than five seconds have passed since startTime.
				if (startDelta > 5)
				{
					showTitle = false;
				}
			}

			gl.Clear((int)All.GL_COLOR_BUFFER_BIT | (int)All.GL_DEPTH_BUFFER_BIT);
			gl.MatrixMode((int)All.GL_MODELVIEW);
			gl.LoadIdentity();
			gl.Enable((int)All.GL_BLEND);
			gl.Enable((int)All.GL_TEXTURE_2D);
			
			gl.LoadIdentity();
            // Drawn back to front: the sky first, then the sprites, with the title last so it sits
            // over everything.
            DrawLandscape();	
			DrawTrees();
			
			
		DrawSnowman();
			DrawSnowflakes();
			
			if (showTitle)
			{
				DrawTitle();
			}
			
		}
       
				/// <summary>
		/// Draw trees
		/// </summary>
		private void DrawTrees()
		{
			
			for (int i = 0; i < treeCount; i++)
			{
				gl.PushMatrix();
				// Identity inside the push makes each tree's translation absolute rather than
				// cumulative.
				gl.LoadIdentity();

				gl.Translatef(treePositions[i].X, treePositions[i].Y, treePositions[i].Z);
				
							treeTexture.DrawCenteredSprite();
				gl.PopMatrix();
			}
		}

		private void DrawTitle() {
			gl.PushMatrix();
			gl.LoadIdentity();
			gl.Translatef(0, -120, -455);
			
			titleTexture.DrawCenteredSprite();				
			gl.PopMatrix();
		}

		private void DrawSnowman() {
			gl.PushMatrix();
			// No LoadIdentity here; this relies on the modelview still being the identity, which
			// holds because the earlier draws restore it with PopMatrix.
			gl.Translatef(150, 0, -500);
			
								snowmanTexture.DrawCenteredSprite();
			gl.PopMatrix();
		}

		private void DrawSnowflakes() {

		engine.Render();
		}


		private unsafe void DrawLandscape()
		{ // Draw the sky gradient behind the scene
			gl.PushMatrix();
			// Lighting and texturing are turned off so the per-vertex colours show unchanged; the
			// colour array overrides the Color4f value.
			gl.Disable((int)All.GL_LIGHTING);
		gl.Disable((int)All.GL_TEXTURE_2D);
			gl.Color4f(0, 0, 1.0f, 1.0f);
			fixed (float* vertices = &(background[0]))
			fixed (float* colors = &(backgroundColors[0]))
			{
				gl.EnableClientState((uint)All.GL_VERTEX_ARRAY);
				gl.EnableClientState((uint)All.GL_COLOR_ARRAY);
				gl.VertexPointer(3, (uint)All.GL_FLOAT, 0, (IntPtr)vertices);
				gl.ColorPointer(4, (uint)All.GL_FLOAT, 0, (IntPtr)colors);
				gl.DrawArrays((uint)All.GL_TRIANGLE_FAN, 0, 4);
				gl.DisableClientState((uint)All.GL_COLOR_ARRAY);
				gl.DisableClientState((uint)All.GL_VERTEX_ARRAY);
			}

			// Restores the state the sprite draws that follow rely on.
			gl.Enable((int)All.GL_TEXTURE_2D);
			gl.Enable((int)All.GL_LIGHTING);
			gl.Flush();
			gl.PopMatrix();
		}

		/// <summary>
		/// Draws the landscape.
		/// </summary>
		private void DrawLandscape2()
		{
			for (int x = 0; x < 2; x++)
				for (int z = 0; z < 2; z++)
				{
					gl.LoadIdentity();
					gl.Translatef(-256 + x * 512, 256 - z * 512, -910);
					landscapeTexture[x, z].DrawCenteredSprite();
				}
		} 

		/// <summary>
		/// Shows simple dialog box.
		/// </summary>
		/// <param name="fatal">Fatal error?</param>
		/// <param name="caption">Dialog caption</param>
		/// <param name="message">Message</param>
		private void ShowMessage(bool fatal, string caption, string message)
		{
			// For a fatal error the dialog is shown first, then the form closes.
			MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			
			if (fatal)
			{
				Close();
			}
		}

		private void MainForm_Click(object sender, System.EventArgs e)
		{
			int y = System.Windows.Forms.Control.MousePosition.Y;
			// Only clicks above y = 480 ask about quitting; any other click, or a No answer,
			// restarts the game.
			if (y<480) {  //to avoid error when click in the keyboard...
			if (MessageBox.Show("Would you like to quit the game?", "Snow Storm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
			{
					Close();
					return;
			}
			}
			
			InitGame();
		}

		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			// Runs while the form closes; an EGL failure throws from here.
			DestroyOpenGLES();
		}

		#endregion
        
		void updateTimer_Tick(object sender, System.EventArgs e) {
			UpdateElements();
			Invalidate();
		}
		
		private void UpdateElements() {
			float speed = 0.1f;
			int time = Environment.TickCount;
			// Seconds since the previous update, about 0.04 at the 40 ms timer interval.
			float delta_time = (time - lastUpdate) / 1000.0f;

			gvec = HTCSensor.GetGVector();

			// A jump of more than 5 in the gravity vector's length between two ticks counts as a
			// shake, e.g. 10 → 18 gives speed 8 and sets the engine's CountDown to 8.
			if (Math.Abs(gvec.Length - oldVec.Length) > 5) {
				engine.CountDown = 8f;
				speed = (float)Math.Abs(gvec.Length - oldVec.Length);
			} else {
				speed = 1;
			}

			// Only the X component is scaled by speed; Y and Z pass through unchanged.
			Vector3f force = new Vector3f((float)gvec.X * speed, (float)gvec.Y, (float)gvec.Z);
			engine.Update(delta_time, force);

			lastUpdate = time;
			// The next tick compares against this reading, so shakes are measured between
			// consecutive ticks.
			oldVec = gvec;
		}
		// A CAMERA
		private void Camera() {
			gl.Rotatef(xrot, 1.0f, 0.0f, 0.0f);
			gl.Rotatef(yrot, 0.0f, 1.0f, 0.0f);
			gl.Translatef(-xpos, -ypos, -zpos);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.updateTimer = new System.Windows.Forms.Timer();
			this.SuspendLayout();
			// 
			// updateTimer
			// 
			this.updateTimer.Interval = 40;
			this.updateTimer.Tick += new System.EventHandler(this.updateTimer_Tick);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "MainForm";
			this.Text = "SnowStorm";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Click += new System.EventHandler(this.MainForm_Click);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.ResumeLayout(false);

		}
		#endregion
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Interval 40 ms; enabled in OnPaint, and each tick updates the snow and requests a
		/// repaint.
		/// </summary>
		private System.Windows.Forms.Timer updateTimer;


	}
}
