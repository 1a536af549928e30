/*
 * Paints stones, jam markers, chain numbers and previews onto a Graphics surface in 25-pixel
 * cells. Board coordinates are multiplied by stoneSize, with y flipped so row 1 sits at the bottom
 * and five spare rows lie above the top row. Erasing fills a cell with the black entry 0.
 */
using System.Drawing;

namespace PojeClient
{
	class DrawTools
	{
		/// <summary>
		/// Indexed by colour code; entry 0 is the background used for erasing.
		/// </summary>
		public static Brush[] colorBrushes = new Brush[]{
			new SolidBrush(Color.Black)			,		//0
			new SolidBrush(Color.FromArgb(255, 0, 80)),		//1
			new SolidBrush(Color.FromArgb(0, 255, 255)),		//2
			new SolidBrush(Color.FromArgb(0, 180, 0))	,		//3
			new SolidBrush(Color.FromArgb(255, 255, 0))	,		//4
			};
		public static Font[] chainFonts = new Font[]{
			new Font( "Impact",10 ),
			new Font( "Impact",11 ),
			new Font( "Impact",12 ),
			new Font( "Impact",13 ),
			new Font( "Impact",14 ),
			new Font( "Impact",15 ),
			new Font( "Impact",16 )};
		
		public const int stoneSize = 25;
		
		
		public static void drawStone(Graphics g, int gx, int gy, int color)
		{
			// Empty cells draw nothing.
			if(color == 0) return;
			
			// -1 is a jam stone, drawn as a silver outline instead of a filled disc.
			if(color == -1){
				g.DrawEllipse(Pens.Silver, gx + 1, gy + 1, 23 , 23);
			}else{
				g.FillEllipse(colorBrushes[color],gx, gy, stoneSize, stoneSize);
			}
		}
		
		public static void drawStoneOnBoard(Graphics g, int x, int y, int color)
		{
			int gx = DrawTools.stoneSize * x;
			// For example, BoardHeight 12 and y 1 give gy = 25*16 = 400.
			int gy = DrawTools.stoneSize * (5 + Settings.BoardHeight - y);

			drawStone(g,gx,gy,color);
		}
		
		
		public static void drawChainNumber(Graphics g, int x, int y, int color, int chain)
		{
			// The font grows one point for every two chain steps and stops at the largest; for
			// example, chain 5 uses index 2, size 12.
			int index = chain / 2;
			if(index >= chainFonts.Length) index = chainFonts.Length-1;
			Font font = chainFonts[index];
			Brush brush = colorBrushes[color];
			SizeF size = g.MeasureString(chain.ToString(),font);
			
			// Adding 12, about half a cell, and subtracting half the text size centres the number
			// in its cell.
			float px = 12 + DrawTools.stoneSize * x - (size.Width / 2f);
			float py = 12 + DrawTools.stoneSize * (5 + Settings.BoardHeight - y) - (size.Height / 2f);
			
			g.DrawString(chain.ToString(),font, brush, new PointF(px, py));
		}
		
		public static void drawVanishingJam(Graphics g, int x, int y)
		{
			int gx = DrawTools.stoneSize * x;
			int gy = DrawTools.stoneSize * (5 + Settings.BoardHeight - y);

			// A smaller 13-pixel ring inset by 6 marks a jam stone about to vanish.
			g.DrawEllipse(Pens.Gray, gx+6 , gy+6 , 13 , 13 );
		}
		
		public static void drawPredictedStone(Graphics g, int x, int y, int color)
		{
			int gx = DrawTools.stoneSize * x;
			int gy = DrawTools.stoneSize * (5 + Settings.BoardHeight - y);

			g.FillEllipse(colorBrushes[color], gx+6 , gy+6 , 13 , 13 );
		}
		
		
		
		public static void delStone(Graphics g, int gx, int gy)
		{
			g.FillRectangle(colorBrushes[0], gx, gy, stoneSize, stoneSize);
		}

		public static void delStoneFromBoard(Graphics g, int x, int y)
		{
			int gx = DrawTools.stoneSize * x;
			int gy = DrawTools.stoneSize * (5 + Settings.BoardHeight - y);

			delStone(g,gx,gy);
		}
	}
}
