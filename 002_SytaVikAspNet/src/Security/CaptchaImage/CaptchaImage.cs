using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
namespace SytaVik.AspNet.Security.CaptchaImage
{
	/// <summary>
	/// Creates a CAPTCHA image
	/// </summary>
	public class CaptchaImage
	{
		/// <summary>
		/// Returns the captcha text
		/// </summary>
		public string Text
		{
			get{return text;}
		}

		/// <summary>
		/// Returns the captcha image
		/// </summary>
		public Bitmap Image
		{
			get{return image;}
		}

		/// <summary>
		/// Returns the image width
		/// </summary>
		public int Width
		{
			get{return width;}
		}

		/// <summary>
		/// Returns the image height
		/// </summary>
		public int Height
		{
			get{return height;}
		}

		/// <summary>
		///  Constructor.
		/// </summary>
		/// <param name="s">The captcha text</param>
		/// <param name="width">Image width</param>
		/// <param name="height">Image height</param>
		public CaptchaImage(string s, int width, int height)
		{
			this.text = s;
			this.SetDimensions(width, height);
			this.GenerateImage();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="s">The captcha text</param>
		/// <param name="width">Image width</param>
		/// <param name="height">Image height</param>
		/// <param name="familyName">Font family name</param>
		public CaptchaImage(string s, int width, int height, string familyName)
		{
			this.text = s;
			this.SetDimensions(width, height);
			this.SetFamilyName(familyName);
			this.GenerateImage();
		}

		/// <summary>
		/// Destructor.
		/// </summary>
		~CaptchaImage()
		{
			Dispose(false);
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			this.Dispose(true);
		}

		/// <summary>
		/// Dispose(bool disposing) executes in two distinct scenarios.
		/// If disposing equals true, the method has been called directly
		/// or indirectly by a user's code. Managed and unmanaged resources
		/// can be disposed.
		/// If disposing equals false, the method has been called by the 
		/// runtime from inside the finalizer and you should not reference 
		/// other objects. Only unmanaged resources can be disposed.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.image.Dispose();
			}
		}

		private void SetDimensions(int width, int height)
		{
			if (width <= 0)
			{
				throw new System.ArgumentOutOfRangeException("width", width, "Argument out of range, must be greater than zero.");
			}
			if (height <= 0)
			{
				throw new System.ArgumentOutOfRangeException("height", height, "Argument out of range, must be greater than zero.");
			}
			this.width = width;
			this.height = height;
		}

		private void SetFamilyName(string familyName)
		{
			try
			{
				Font font = new Font(familyName, 50);
				this.familyName = familyName;
				font.Dispose();
			}
			catch
			{
				this.familyName = System.Drawing.FontFamily.GenericSerif.Name;
			}
		}

		private void GenerateImage()
		{
			//Create a new 32-bit bitmap image
			Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);

			//Create a graphics object for drawing
			Graphics g = Graphics.FromImage(bitmap);
			g.SmoothingMode = SmoothingMode.AntiAlias;

			Rectangle rect = new Rectangle(0, 0, width, height);

			//Fill in the background
			HatchBrush hatchBrush;

			//Set up the text font                            
			SizeF size;
			float fontSizeEnd = rect.Height + 1;
			Font font = null;
			hatchBrush = new HatchBrush(HatchStyle.ZigZag, Color.LightGray, Color.White);
			g.FillRectangle(hatchBrush, rect);

			//Adjust the font size until the text fits within the image
			StringFormat StrFormat = new StringFormat();
			StrFormat.Alignment = StringAlignment.Near;
			StrFormat.LineAlignment = StringAlignment.Near;
			do
			{
				fontSizeEnd -= 1;
				if (font != null) font.Dispose();
				font = new Font(this.familyName ?? System.Drawing.FontFamily.GenericSansSerif.Name, fontSizeEnd, FontStyle.Bold);
				size = g.MeasureString(text, font, new PointF(0, 0), StrFormat);
			} while (size.Width > rect.Width + 20);

			//Set up the text format
			System.Drawing.Drawing2D.GraphicsPath GraphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
			GraphicsPath.AddString(text, font.FontFamily, (int)font.Style, font.Size, new Point(0, 0), StrFormat);

			PointF[] point = { new PointF((random.Next(rect.Width) / 4f), (random.Next(rect.Height) / 4f)), new PointF((rect.Width - random.Next(rect.Width) / 4f), (random.Next(rect.Height) / 4f)), new PointF((random.Next(rect.Width) / 4f), (rect.Height - random.Next(rect.Height) / 4f)), new PointF((rect.Width - random.Next(rect.Width) / 4f), (rect.Height - random.Next(rect.Height) / 4f)) };

			Matrix matrix = new Matrix();
			matrix.Translate(0, 0);
			GraphicsPath.Warp(point, rect, matrix, WarpMode.Perspective, 0);

			//Draw the text

			hatchBrush.Dispose();
			hatchBrush = new HatchBrush(HatchStyle.SmallConfetti, Color.Black, Color.Black);

			g.FillPath(hatchBrush, GraphicsPath);

			//Add some random noise
			int m = Math.Max(rect.Width, rect.Height);
			for (int i = 0; i < (int)(rect.Width * rect.Height / 20.0F); i++)
			{
				int x = random.Next(rect.Width);
				int y = random.Next(rect.Height);
				int w = random.Next(m / 50);
				int h = random.Next(m / 50);
				g.FillEllipse(hatchBrush, x, y, w, h);
			}

			//Clean up
			font.Dispose();
			hatchBrush.Dispose();
			GraphicsPath.Dispose();
			matrix.Dispose();
			StrFormat.Dispose();
			g.Dispose();

			//Set the image
			image = bitmap;
		}
		//*************************************
		//*       Instance members
		//*************************************

		private string text;

		private int width;

		private int height;

		private string familyName;

		private Random random = new Random();

		private Bitmap image;
	}
	//End of class CaptchaImage
}
//End of namespace SytaVik.AspNet.Security.CaptchaImage
