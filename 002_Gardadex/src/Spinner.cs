/*
 * Animated busy indicator: a 16x16 picture box whose image a timer steps through a shared set of
 * frames. The frames are cut once, for all instances, from a sprite-sheet resource. Start runs the
 * animation, and Stop halts it and blanks the picture. The Image property lets callers put a
 * static icon in its place.
 */
namespace Gardadex
{
    using Gardadex.Properties;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class Spinner : UserControl
    {
        private int current_frame;
        private IContainer components;
        private PictureBox pictureBox1;
        private Timer spin_timer;
        private static Bitmap[] update_frames = new Bitmap[31];

        /// <summary>
        /// Cuts the sheet as a 4 by 8 grid of 16 px cells and skips the top-left cell, which leaves
        /// 31 frames. The cell at row i, column j goes to slot i*8+j-1, so row 1 column 0 lands in
        /// slot 7 and row 3 column 7 lands in slot 30.
        /// </summary>
        static Spinner()
        {
            Bitmap image = Resources.process_working;
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    if ((j != 0) || (i != 0))
                    {
                        update_frames[((i * 8) + j) - 1] = new Bitmap(16, 16);
                        using (Graphics graphics = Graphics.FromImage(update_frames[((i * 8) + j) - 1]))
                        {
                            graphics.DrawImage(image, new Rectangle(0, 0, 16, 16), new Rectangle(j * 16, i * 16, 16, 16), GraphicsUnit.Pixel);
                        }
                    }
                }
            }
        }

        public Spinner()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.pictureBox1 = new PictureBox();
            this.spin_timer = new Timer(this.components);
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            base.SuspendLayout();
            this.pictureBox1.Dock = DockStyle.Fill;
            this.pictureBox1.Location = new Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(16, 16);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.spin_timer.Interval = 50;
            this.spin_timer.Tick += new EventHandler(this.spin_timer_Tick);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.pictureBox1);
            base.Name = "Spinner";
            base.Size = new Size(16, 16);
            ((ISupportInitialize)this.pictureBox1).EndInit();
            base.ResumeLayout(false);
        }

        private void spin_timer_Tick(object sender, EventArgs e)
        {
            this.current_frame++;
            // Wraps after slot 30. Starting from 0, the first tick shows slot 1, and at a 40 ms
            // interval one full loop takes 31 × 40 = 1240 ms.
            this.current_frame %= 31;
            this.pictureBox1.Image = Frames[this.current_frame];
        }

        public void Start()
        {
            this.spin_timer.Start();
        }

        /// <summary>
        /// Because the image is cleared here, any icon a caller wants shown afterwards must be set
        /// after calling Stop.
        /// </summary>
        public void Stop()
        {
            this.spin_timer.Stop();
            this.pictureBox1.Image = null;
        }

        public static Bitmap[] Frames
        {
            get
            {
                return update_frames;
            }
        }

        /// <summary>
        /// Reads and writes the timer's interval directly, in milliseconds.
        /// </summary>
        [DefaultValue(50)]
        [Category("Appearance")]
        public int Interval
        {
            get
            {
                return this.spin_timer.Interval;
            }
            set
            {
                this.spin_timer.Interval = value;
            }
        }

        [Category("Appearance")]
        public Image Image
        {
            get
            {
                return this.pictureBox1.Image;
            }
            set
            {
                this.pictureBox1.Image = value;
            }
        }
    }
}
