/*
 * Holds one player's grid and moves it through the steps of a turn. Jam stones fall, the chosen
 * pair is dropped, colour groups reaching Settings.NumVanish vanish along with jam stones next to
 * them, and the stones left fall into the gaps. transit3_Vanish clears the points found by
 * transit2_calcVanishPoints, so it must come after it. transit1_ChainDrop returns the moved
 * coloured stones, which is the kind of list transit2 takes as its starting points. A one-cell
 * WALL border lets neighbour lookups skip bounds checks, and the column heights are tracked beside
 * the grid.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace PojeClient
{
	class Board
	{
		public const int WALL = -2;
		public const int JAMSTONE = -1;
		
		/// <summary>
		/// Indexed [x, y]: x runs 1..BoardWidth and y runs 1..BoardHeight, and the ring at 0 and at
		/// the +1 edges holds WALL. A positive value is a colour, 0 is empty, and JAMSTONE marks a
		/// jam stone.
		/// </summary>
		int[,] fStones;
		JamInfo fJamInfo;
		int[] fNextColors;
		
		/// <summary>
		/// Every colour ever queued, in order; getLastColors reads it from the end.
		/// </summary>
		List< int > fLastColors;
		
		int fChainCount;
		
		List<Point> fVanishPoints;
		int fVanishColorStonesCount;
		/// <summary>
		/// The count of occupied cells from the bottom of each column; the next stone lands at
		/// height+1.
		/// </summary>
		int[] fHeights;



		List< Action > fPossibleActions;

		Action fShownAction;


		/// <summary>
		/// Must run before any other use of a board made with the parameterless constructor,
		/// because that constructor leaves every array null.
		/// </summary>
		public void initialize(int[] nextColors)
		{

			fJamInfo = new JamInfo();

			fLastColors = new List<int>();

			fNextColors = new int[nextColors.Length];
			for(int i=0; i<nextColors.Length; i++)
			{
				fNextColors[i] = nextColors[i];
				fLastColors.Add(nextColors[i]);
			}
			

			fChainCount = 0;

			fStones = new int[Settings.BoardWidth+2 , Settings.BoardHeight+2];
			fHeights = new int[Settings.BoardWidth + 2];

			int x,y;
			for(x=0; x<=Settings.BoardWidth+1; x++){
				for(y=0; y<=Settings.BoardHeight+1; y++){
					fStones[x , y] = WALL;
				}
			}
			for(x=1; x<=Settings.BoardWidth; x++)
			{
				fHeights[x] = 0;
				for(y=1; y<=Settings.BoardHeight; y++){
					fStones[x , y] = 0;
				}
			}
		}


		public Board()
		{ 
		}

		/// <summary>
		/// Deep-copies the stones, heights, jam info and colour queues. The vanish list, possible
		/// actions and shown action stay null, and the vanish count stays 0.
		/// </summary>
		public Board (Board src) 
		{
			fStones = new int[Settings.BoardWidth+2 , Settings.BoardHeight+2];
			fHeights = new int[Settings.BoardWidth + 2];
			int x, y;
			for(x=0; x<=Settings.BoardWidth+1; x++){
				fHeights[x] = src.getHeight(x);
				for(y=0; y<=Settings.BoardHeight+1; y++){
					fStones[x , y] = src.getStone(x,y);
				}
			}

			fJamInfo = new JamInfo(src.getJamInfo());
			
			int[] tNextColors = src.getNextColors();
			fNextColors = new int[tNextColors.Length];
			for(int i = 0; i < tNextColors.Length; i++)
			{
				fNextColors[i] = tNextColors[i];
			}


			
			// Asking for int.MaxValue colours is clamped by getLastColors to the whole history.
			int[] tLastColors = src.getLastColors(int.MaxValue);
			fLastColors = new List<int>();
			for(int i = 0; i < tLastColors.Length; i++)
			{
				fLastColors.Add(tLastColors[i]);
			}

			fChainCount = src.getChainCount();
		}


		public int getChainCount()
		{
			return fChainCount;
		}
		
		public void setChainCount(int count)
		{
			fChainCount = count;
		}
		
		public int getVanishColorStonesCount()
		{
			return fVanishColorStonesCount;
		}
		
		public int getStone(int x, int y)
		{
			return fStones[x , y];
		}

		public int getHeight(int x)
		{
			return fHeights[x];
		}

		public bool isFilled()
		{
			for(int x=1; x<=Settings.BoardWidth; x++){

				if(fHeights[x] < Settings.BoardHeight)
				{
					return false;
				}
			}
			return true;
		}

		public JamInfo getJamInfo()
		{
			return fJamInfo;
		}

		public List<Point> getVanishPoints()
		{
			return fVanishPoints;
		}

		public Action getShownAction()
		{
			return fShownAction;
		}

		public void setShownAction(Action a)
		{
			fShownAction = a;
		}

		public List< Action > getPossibleActions()
		{
			return fPossibleActions;
		}
		
		/// <summary>
		/// Returns the last count entries, oldest first; for example, history [1,2,3,4] with count
		/// 2 gives [3,4].
		/// </summary>
		public int[] getLastColors(int count)
		{
			if(count > fLastColors.Count)count = fLastColors.Count;
			
			int[] r = new int[count];
			
			for(int i=0; i<count; i++)  r[i]=fLastColors[fLastColors.Count - count + i];
			
			return r;
		}

		public int[] getNextColors()
		{
			return fNextColors;
		}
		
		/// <summary>
		/// Shifts the six-entry queue left by one pair and appends the new pair: [a,b,c,d,e,f] with
		/// [g,h] becomes [c,d,e,f,g,h].
		/// </summary>
		public void pushNextColors(int[] colors)
		{
			for(int i=0; i<=3; i++) fNextColors[i] = fNextColors[i+2];
			fNextColors[4] = colors[0];
			fNextColors[5] = colors[1];
			fLastColors.Add(colors[0]);
			fLastColors.Add(colors[1]);
		}
		
		public void setNextColor(int color, int index)
		{
			fNextColors[index] = color;
		}
		
		public void deleteCurrentColors()
		{
			fNextColors[0] = fNextColors[1] = 0;
		}

		/// <summary>
		/// Tries four rotations for two different colours, two when the colours match and one for a
		/// single stone. It skips placements whose partner would hit a wall and those the Action
		/// marks illegal, and it keeps the list for getPossibleActions.
		/// </summary>
		public List<Action> createPossibleActions()
		{
			fPossibleActions = new List<Action>();
			
			for(int x=1; x<=Settings.BoardWidth; x++)
			{
				int rightmost = 3;
				if(fNextColors[0] == fNextColors[1]) rightmost = 1;
				if(fNextColors[1] == 0) rightmost = 0;
				
				for(int r = 0; r <= rightmost; r++)
				{
					if(x+Settings.RotateX[r] == 0) continue;
					if(x+Settings.RotateX[r] == Settings.BoardWidth+1) continue;

					Action action = new Action(x, r, this, fNextColors[0], fNextColors[1]);
					if(action.isLegal()){
						fPossibleActions.Add(action);
					}
				}
			}
			return fPossibleActions;
		}

		/// <summary>
		/// Drops one jam stone per column, moving right from the saved fall column and wrapping,
		/// and a full column still uses up a stone. For example, width 6, index 5 and count 3 fill
		/// columns 5, 6 and 1, and the next index is 2.
		/// </summary>
		public void transit0_JamDrop(int count)
		{
			int fallIndex = fJamInfo.getFallIndex();
			for(int i=0; i<count; i++){
				if(fHeights[fallIndex] < Settings.BoardHeight){
					fHeights[fallIndex]++;
					fStones[fallIndex, fHeights[fallIndex]] = JAMSTONE;
				}
				fallIndex = fallIndex % Settings.BoardWidth + 1;
			}
			fJamInfo.setFallIndex(fallIndex);
		}
		
		/// <summary>
		/// Places each stone at its precomputed point and skips any stone that would land above the
		/// top row.
		/// </summary>
		public List<Point> transit1_ActionDrop(Action a)
		{
			List<Point> droppedPoints = new List<Point>();
			Point[] drop = a.getDropPoints();
			
			for(int i=0; i<drop.Length; i++)
			{
				int x = drop[i].X;
				int y = drop[i].Y;
				
				if(y <= Settings.BoardHeight) //drop can be (x, boardHeight+1)
				{
					fStones[x,y] = a.getColor(i);
					fHeights[x]++;
					droppedPoints.Add(new Point(x,y));
				}
			}
			return droppedPoints;
		}
		
		/// <summary>
		/// For each column, pulls the next stone above into every empty cell below the height, then
		/// recounts the height. Only moved coloured stones are returned, not jam stones.
		/// </summary>
		public List<Point> transit1_ChainDrop()
		{
			List<Point> droppedPoints = new List<Point>();
			for(int x=1; x<=Settings.BoardWidth; x++){

				for(int y=1; y<=fHeights[x]-1; y++){
					if(fStones[x,y]==0){

						int tReplaceY = -1;
						for(int tY = y+1; tY <= fHeights[x]; tY++){
							if(fStones[x,tY]>0 || fStones[x,tY]==JAMSTONE) {
								tReplaceY = tY;
								break;
							}
						}

						// No stone remains above this gap, so the rest of the column is already
						// empty.
						if(tReplaceY == -1) break;
						
						fStones[x,y] = fStones[x,tReplaceY];
						fStones[x,tReplaceY] = 0;
						if(fStones[x,y] > 0)
						{
							droppedPoints.Add(new Point(x,y));
						}
					}
				}
				
				// The WALL row at BoardHeight+1 stops the recount even in a full column.
				fHeights[x] = 0;
				while(fStones[x,fHeights[x]+1] > 0 || fStones[x, fHeights[x]+1] == JAMSTONE) fHeights[x]++;
			}
			return droppedPoints;
		}

		/// <summary>
		/// Flood-fills each same-colour group that holds a dropped point and stores the group size
		/// in every member. It returns the number of colour stones in groups of at least NumVanish
		/// and lists those stones plus any jam stone touching such a group.
		/// </summary>
		public int transit2_calcVanishPoints(List<Point> dropStones)
		{
			int boardW = Settings.BoardWidth;
			int boardH = Settings.BoardHeight;
			
			int[,] connectCount = new int[boardW+2 , boardH+2];
			int i,j;
			for(i=0; i<=boardW+1; i++){
				for(j=0; j<=boardH+1; j++){
					connectCount[i, j] = 0;
				}
			}
			foreach(Point d in dropStones)
			{
				// Skips points already sized in an earlier group and cells that are empty or jam.
				if(connectCount[d.X , d.Y] > 0 || fStones[d.X , d.Y]<=0) continue;

				List<Point> connectList = new List<Point>();
				connectList.Add(new Point(d.X, d.Y));
				// Marks the cell as queued so that it is added only once before the group size is
				// known.
				connectCount[d.X, d.Y] = -1;
																			
				int check = 0;
				int color = fStones[d.X, d.Y]; 

				// Expands in layers, and each pass visits only the points added in the previous
				// pass.
				while(check < connectList.Count)
				{
					int tempCount = connectList.Count;
					
					for(int u = check; u < tempCount; u++)
					{
						Point s = connectList[u];
						for(int p=0; p<=3; p++)
						{
							int tempX = s.X + Settings.RotateX[p];
							int tempY = s.Y + Settings.RotateY[p];

							// WALL is negative and can never match a positive colour, so the
							// border ends the fill.
							if(connectCount[tempX , tempY] == 0
								&& fStones[tempX , tempY] == color)
							{
								connectList.Add(new Point(tempX, tempY));
								connectCount[tempX, tempY] = -1;			// Illegal Marking Method. It will be changed later.
							}
						}
					}
					
					check = tempCount;
				}
				
				foreach(Point cp in connectList)
				{
					connectCount[cp.X, cp.Y] = connectList.Count;
				}
			}
			// count over.

			fVanishColorStonesCount = 0;
			fVanishPoints = new List<Point>();

			// Cells outside the groups of dropped points keep 0 and never vanish, however large
			// their group is.
			for(i=1; i<=boardW; i++){
				for(j=1; j<=boardH; j++)
				{
					if(fStones[i,j] > 0)
					{
						if(connectCount[i,j] >= Settings.NumVanish)
						{
							fVanishPoints.Add(new Point(i,j));
							fVanishColorStonesCount ++;
						}
					}else if(fStones[i,j] == JAMSTONE)
					{
						// A jam stone vanishes when any of its four neighbours is in a vanishing
						// group, but it adds nothing to the colour count.
						for(int p=0; p<=3; p++)
						{
							if(connectCount[i + Settings.RotateX[p],
							                j + Settings.RotateY[p]] >= Settings.NumVanish)
							{
								fVanishPoints.Add(new Point(i,j));
								break;
							}
						}
					}
				}
			}
			
			return fVanishColorStonesCount;
		}
		
		/// <summary>
		/// Only empties the cells, so the heights stay as they were until transit1_ChainDrop
		/// recounts them.
		/// </summary>
		public void transit3_Vanish()
		{
			foreach(Point p in fVanishPoints)
			{
				fStones[p.X, p.Y] = 0;
			}
		}		

		/// <summary>
		/// Shows the column heights, then the grid with the top row first, in a message box.
		/// </summary>
		public void checkBoard()
		{
			string output = "";
			
			for(int x=1; x<=Settings.BoardWidth; x++)
			{
				output += fHeights[x] + " ";
			}
			
			for(int y=Settings.BoardHeight; y>=1; y--)
			{
				output += "\n";
				for(int x=1; x<=Settings.BoardWidth; x++)
				{
					output += fStones[x,y] + " ";
				}
			}
			System.Windows.Forms.MessageBox.Show(output);
		}
	}
}
