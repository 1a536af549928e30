/*
 * Draws one player's board and next pieces into bitmaps shown by two PictureBoxes, refreshing a
 * box after each change. In the board bitmap, stone row 0 holds the pending jam count and rows 1
 * to 4 hold the hovering pair. Board row y is painted at row 5+BoardHeight-y, so y grows upward.
 * setBoard must come before any show or draw call, since they all read fBoard. The currently shown
 * action is stored on the Board so the next wipe can erase its drop preview.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PojeClient
{
	/// <summary>
	/// 1人分の盤面とネクスト欄を描きます。盤面の上5段は落下中の組とお邪魔の予告に使います。
	/// </summary>
	class BoardPainter
	{
		PictureBox fBoardBox;
		PictureBox fNextBox;
		Bitmap fBoardImage;
		Bitmap fNextImage;
		Board fBoard;
		static readonly Font fJamFont = new Font(FontFamily.GenericSansSerif, 11, FontStyle.Bold);

		public BoardPainter(PictureBox board, PictureBox next)
		{
			fBoardBox = board;
			fNextBox = next;
			// Bitmap sizes are fixed here from the boxes' sizes at construction.
			fBoardImage = new Bitmap(board.Width, board.Height);
			fNextImage = new Bitmap(next.Width, next.Height);
			using(Graphics g = Graphics.FromImage(fBoardImage)) g.Clear(Color.Black);
			using(Graphics g = Graphics.FromImage(fNextImage)) g.Clear(Color.Black);
			board.Image = fBoardImage;
			next.Image = fNextImage;
		}

		public void setBoard(Board board)
		{
			fBoard = board;
		}

		public void showBoard()
		{
			using(Graphics g = Graphics.FromImage(fBoardImage)){
				int s = DrawTools.stoneSize;
				// Only rows from 5 down are cleared, so the jam row and the hovering pair survive
				// a board redraw. x runs 0 to BoardWidth+1 to include both side walls.
				g.FillRectangle(DrawTools.colorBrushes[0], 0, s * 5, fBoardImage.Width, fBoardImage.Height - s * 5);
				for(int x = 0; x <= Settings.BoardWidth + 1; x++){
					for(int y = 0; y <= Settings.BoardHeight; y++){
						int stone = fBoard.getStone(x, y);
						if(stone == Board.WALL){
							g.FillRectangle(Brushes.Gray, s * x, s * (5 + Settings.BoardHeight - y), s, s);
						}else{
							DrawTools.drawStoneOnBoard(g, x, y, stone);
						}
					}
				}
			}
			// showBoard needs no Refresh of its own because showJamsStock does it.
			showJamsStock();	// 最上段はこの盤のお邪魔予告（Refresh もする）
		}

		public void showNext()
		{
			int[] colors = fBoard.getNextColors();
			using(Graphics g = Graphics.FromImage(fNextImage)){
				g.Clear(Color.Black);
				for(int i = 0; i < 2; i++){
					// Two pairs are drawn diagonally offset, using colors[2] to colors[5]; within
					// each pair the higher index is drawn on top.
					int gx = 8 + 35 * i;
					int gy = 20 + 25 * i;
					DrawTools.drawStone(g, gx, gy, colors[3 + 2 * i]);
					DrawTools.drawStone(g, gx, gy + DrawTools.stoneSize, colors[2 + 2 * i]);
				}
			}
			fNextBox.Refresh();
		}

		public void showAction(Action a)
		{
			using(Graphics g = Graphics.FromImage(fBoardImage)){
				wipeShownAction(g);
				int x = a.getX();
				// The pair hovers at BoardHeight+2, above the playfield, and its second stone is
				// offset by the rotation tables.
				int y = Settings.BoardHeight + 2;
				DrawTools.drawStoneOnBoard(g, x, y, a.getColor(0));
				DrawTools.drawStoneOnBoard(g, x + Settings.RotateX[a.getR()], y + Settings.RotateY[a.getR()], a.getColor(1));
				Point[] drops = a.getDropPoints();
				for(int i = 0; i < drops.Length; i++){
					// Landing points above BoardHeight get no preview stone.
					if(drops[i].Y <= Settings.BoardHeight) DrawTools.drawPredictedStone(g, drops[i].X, drops[i].Y, a.getColor(i));
				}
			}
			fBoard.setShownAction(a);
			fBoardBox.Refresh();
		}

		public void drawDrop(Action a)
		{
			using(Graphics g = Graphics.FromImage(fBoardImage)){
				wipeShownAction(g);
				Point[] drops = a.getDropPoints();
				for(int i = 0; i < drops.Length; i++){
					if(drops[i].Y <= Settings.BoardHeight) DrawTools.drawStoneOnBoard(g, drops[i].X, drops[i].Y, a.getColor(i));
				}
			}
			// Clearing the shown action keeps the next wipe from erasing the stones just placed.
			fBoard.setShownAction(null);
			fBoardBox.Refresh();
		}

		// 前に見せた組（盤面の上、最上段より下）と、その落下予測を消す
		private void wipeShownAction(Graphics g)
		{
			// Clears stone rows 1 to 4 only, leaving the jam row at 0.
			g.FillRectangle(DrawTools.colorBrushes[0], 0, DrawTools.stoneSize, fBoardImage.Width, DrawTools.stoneSize * 4);
			Action shown = fBoard.getShownAction();
			if(shown == null) return;
			foreach(Point p in shown.getDropPoints()){
				if(p.Y <= Settings.BoardHeight) DrawTools.delStoneFromBoard(g, p.X, p.Y);
			}
		}

		public void showJamsStock()
		{
			int count = fBoard.getJamInfo().getTotalCount();
			using(Graphics g = Graphics.FromImage(fBoardImage)){
				g.FillRectangle(DrawTools.colorBrushes[0], 0, 0, fBoardImage.Width, DrawTools.stoneSize);
				if(count > 0){
					DrawTools.drawStone(g, DrawTools.stoneSize, 0, Board.JAMSTONE);
					g.DrawString("x " + count, fJamFont, Brushes.White, DrawTools.stoneSize * 2, 2);
				}
			}
			fBoardBox.Refresh();
		}

		public void drawVanish_showChain(int chain)
		{
			using(Graphics g = Graphics.FromImage(fBoardImage)){
				Point last = Point.Empty;
				int color = 0;
				// The chain number goes on the last non-jam point, in that stone's color from
				// fBoard. If only jam vanishes, color stays 0 and no number is drawn.
				foreach(Point p in fBoard.getVanishPoints()){
					int stone = fBoard.getStone(p.X, p.Y);
					if(stone == Board.JAMSTONE){
						DrawTools.drawVanishingJam(g, p.X, p.Y);
					}else{
						DrawTools.drawPredictedStone(g, p.X, p.Y, 0);
						last = p;
						color = stone;
					}
				}
				if(color > 0) DrawTools.drawChainNumber(g, last.X, last.Y, color, chain);
			}
			fBoardBox.Refresh();
		}

		public void drawVanish_delete()
		{
			using(Graphics g = Graphics.FromImage(fBoardImage)){
				foreach(Point p in fBoard.getVanishPoints()){
					DrawTools.delStoneFromBoard(g, p.X, p.Y);
				}
			}
			fBoardBox.Refresh();
		}

		public void refresh()
		{
			fBoardBox.Refresh();
			fNextBox.Refresh();
		}
	}
}
