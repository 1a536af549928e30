/*
 * Describes one placement of the current pair or single stone at a column and rotation. It
 * precomputes where each stone lands on a given board and whether the placement fits. Every
 * constructor that takes a board computes the landing points at once, so the board must be filled
 * in before an action is built. The integer-only constructor carries just a code such as RESIGN or
 * STOP and has no landing points.
 */
using System;
using System.Drawing;

namespace PojeClient
{
	class Action
	{
		public const int RESIGN = -1;
		public const int STOP = -2;

		private Board fBoard;
		private int fX;
		private int fR;
		private int fValue;
		private int[] fColors;
		private Point[] fDropPoints;
		private bool fLegal;


		public Action(int value)
		{
			fValue = value;
		}


		public Action(int x, int r, Board board, int col1, int col2)
		{
			fBoard = board;

			fX = x;
			fR = r;
			
			fColors = new int[]{col1, col2};
			
			calculateDropPoints();
		}

		public Action(Board board, int col1, int col2)
		{
			fBoard = board;

			// The default placement is column BoardWidth/2+1 with rotation 1; for example, a width
			// of 6 gives column 4.
			fX = Settings.BoardWidth / 2 + 1;
			fR = 1;

			fColors = new int[]{col1, col2};
			
			calculateDropPoints();
		}


		public Action(Action src, int x, int r)
		{
			fX = x;
			fR = r;
			fColors = new int[]{src.getColor(0), src.getColor(1)};

			fBoard = src.getBoard();

			// Nudges the column back inside the walls when the pivot or the partner would sit on
			// column 0 or BoardWidth+1; for example, x 1 with a rotation offset of -1 moves to x
			// 2.
			if(fX == 0 || fX + Settings.RotateX[fR] == 0){
				fX++;
			}
			if(fX == Settings.BoardWidth + 1 || fX + Settings.RotateX[fR] == Settings.BoardWidth + 1){
				fX--;
			}
			
			calculateDropPoints();
		}

		public int getX()
		{
			return fX;
		}

		public int getR()
		{
			return fR;
		}

		public int getValue()
		{
			return fValue;
		}

		public Board getBoard()
		{
			return fBoard;
		}

		public int getColor(int i)
		{
			return fColors[i];
		}

		public Point[] getDropPoints()
		{
			return fDropPoints;
		}

		public bool isLegal()
		{
			return fLegal;
		}

		public string toBriefString()
		{
			return "X" + fX + " R" + fR + " pos(" + fDropPoints[0].X + "," + fDropPoints[0].Y + ")" + "(" + fDropPoints[1].X + "," + fDropPoints[1].Y + ")"
			+ " col " + fColors[0] + " " + fColors[1];
		}

		public static int StrToIntR(string s)
		{
			int result = -1;

			for(int i = 0; i < 4; i++){
				if(s.Equals(Settings.RotateChars[i])){
					result = i;
				}
			}
			if(result == -1){
				Logger.show("Action.StrToIntR parse Error " + s);
			}

			return result;
		}
		
		private void calculateDropPoints()
		{
			// Packs column and rotation into one code, x*4+r; for example, x 3 and r 2 give 14.
			fValue = fX * 4 + fR;
			
			// A second colour of 0 means a single stone, so only one landing point is made.
			if(fColors[1] == 0){
				fDropPoints = new Point[1];
				fDropPoints[0] = new Point(fX, fBoard.getHeight(fX) + 1);
				
				if(fDropPoints[0].Y > Settings.BoardHeight){
					fLegal = false;
				}else{
					fLegal = true;
				}
			}else{
				fDropPoints = new Point[2];
				fDropPoints[0] = new Point(fX, fBoard.getHeight(fX) + 1);


				int x2 = fX + Settings.RotateX[fR];

				fDropPoints[1] = new Point(x2, fBoard.getHeight(x2) + 1);

				
				// For rotation 1 the partner, and for rotation 3 the pivot, lands one row above
				// what its column height alone gives.
				if(fR == 1){
					fDropPoints[1].Y += 1;
				}else if(fR == 3){
					fDropPoints[0].Y += 1;
				}
				
				// The placement is legal unless both stones land above the top row; a pair with
				// one stone in range is kept, and transit1_ActionDrop skips the stone that is out
				// of range.
				if(fDropPoints[0].Y > Settings.BoardHeight && fDropPoints[1].Y > Settings.BoardHeight)
				{
					fLegal = false;
				}else{
					fLegal = true;
				}
			}
		}
	}
}
