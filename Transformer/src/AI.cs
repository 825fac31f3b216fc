/*
 * Chooses the chip the computer opponent flips next and tracks which chips it remembers. Decision
 * copies the caller's board vectors into shared static fields, then picks one of the strategies P1
 * to P6 from the rotation count and the difference totals. Each strategy either sets index and
 * returns, or falls through to a broader one; the chain ends at a random unflipped chip. X and Y
 * turn index into board coordinates, using the row layout selected by MaxColor. ForgetAll must run
 * before Memorize or Decision, because memory starts out null, and the caller must set
 * missionColorVector first.
 */
using System;
using System.Collections.Generic;

namespace Transformer
{
	internal static class AI
	{
		/// <summary>
		/// Chip chosen by the last Decision; X and Y derive their coordinates from it.
		/// </summary>
		private static int index; // actual
		private static int maxIndex;
		private static int x;
		private static int y;
		private static bool ready;
		/// <summary>
		/// One flag per chip index; true means the opponent currently remembers that chip.
		/// </summary>
		public static bool[] memory;
		private static int maxColor;
		private static int[] diffVector;
		private static int[] bCVector;
		private static int[] fCVector;
		private static bool[] flippedVector;
		public static int[] missionColorVector;
		/// <summary>
		/// Trace of the branch and strategy taken, rebuilt by every Decision call.
		/// </summary>
		public static string ablauf;
		private static List<int> randomList;
		private static int posOrNeg;
		
		public static int X
		{
			get { return XCalculator(index); }
			set {x = value;}
		}
		
		public static int Y
		{
			get { return YCalculator(index); }
			set {y = value;}
		}

		public static bool Ready
		{
			get	{return ready;}
			set	{ready = value;}
		}
		
		
		static AI()
		{
			missionColorVector = null;
			randomList = new List<int>();
			maxIndex = OptionMemory.ChipComplement;
			maxColor = OptionMemory.MaxColor;
		}

		
		/// <summary>
		/// Maps board coordinates to a chip index for the row layout of the current MaxColor, or
		/// returns -1 for an unknown layout. With MaxColor 5 the rows hold 3, 4 and then the
		/// remaining chips, so x=2, y=2 gives 3+4+2=9. With MaxColor 7 the first row holds 3 chips
		/// and later rows 6, so x=1, y=2 gives 3+1+6=10.
		/// </summary>
		public static int IndexCalculator(int x,int y)
		{
			maxColor = OptionMemory.MaxColor;		
			int index = 0;
			switch (maxColor)
			{
				case 5:
					if (y>0) index +=3;
					if (y>1) index +=4;
					index +=x;
					return index;
				case 6:
					return x + 5 * y;
				case 7:
					index = x;
					if (y>0) index = 3 + index + 6*(y-1);
					return index;
				case 8:
					return x + 7 * y;
				case 9:
					return x + 6 * y;
				default:
					return -1;
			}
		}
		
		/// <summary>
		/// Inverse of IndexCalculator for the column. With MaxColor 7, index 10 gives (10-3)%6=1.
		/// </summary>
		public static int XCalculator (int index)
		{	
			maxColor = OptionMemory.MaxColor;
			switch (maxColor)
			{
				case 5:
					if (index < 3)
						return index;
					else
						if (index<7)
							return index-3;
						else
							return index-7;
				case 6:
					return (index % 5);
				case 7:
					if (index < 3)
						return index;
					else 
						return (index-3) % 6;
				case 8:
					return (index % 7);
				case 9:
					return (index % 6);
				default:
					return -1;
			}

			
		}
		
		/// <summary>
		/// Inverse of IndexCalculator for the row. With MaxColor 7, index 10 gives 1+(7-1)/6=2.
		/// </summary>
		public static int YCalculator (int index)
		{
			maxColor = OptionMemory.MaxColor;
			switch (maxColor)
			{
				case 5:
					if (index < 3)
						return 0;
					else
						if (index < 7)
							return 1;
						else
							return 2;
				case 6:
					return ((index - (index % 5)) / 5);
				case 7:
					if (index < 3)
						return 0;
					else
					{
						index -= 3;
						return 1 + (index - (index % 6)) / 6;
					}
				case 8:
					return ((index - (index % 7)) / 7);
				case 9:
					return ((index - (index % 6)) / 6);
				default:
					return -1;
			}

		}

		/// <summary>
		/// Returns the numbers 0 to max-1 in shuffled order, so scans do not always favour low
		/// indices or colours.
		/// </summary>
		private static List<int> TakeRandomList(int max)
		{
			List<int> myList = new List<int>();
			for (int i=0;i<max;i++)
			{
				myList.Add(i);
			}
			RandomHelper.Randomize(myList);
			return myList;
		}
		
		/// <summary>
		/// An index of -1 or one past the array makes the write throw; it is logged and rethrown
		/// with the coordinates. After the write, at most one remembered chip is forgotten, and
		/// that may be the chip just stored.
		/// </summary>
		public static void Memorize(int x,int y)
		{
			try
			{ 
				memory[IndexCalculator(x,y)] = true;
			}
			catch (Exception e)
			{
				Console.WriteLine("{0} First exception caught.", e);
				throw new ArgumentOutOfRangeException("Memorize(int x,int y): x= " + x + " y=" + y + " maxColor="  + maxColor );
			}
			
			int cnt=0;
			for (int i=0;i<memory.Length;i++)
				if (memory[i]==true) cnt++;
			
			// The random float lies in [1, Obliviousness) and truncates to 1 only while it is
			// below 2. With Obliviousness 5 that gives a chance of about one in four.
			bool forgetflag = ( (int)RandomHelper.Next(1f,(float)OptionMemory.Obliviousness) ==1);
			
			
			bool forgotsomething = false;
			
			// The loop always ends, because the chip just marked guarantees that at least one flag
			// is true.
			if( cnt>OptionMemory.MemoryAmount || forgetflag )
			{
				do
				{
					int r = RandomHelper.Next(0, memory.Length);
					if (memory[r])
					{
						memory[r] = false;
						forgotsomething = true;
					}
				} while(!forgotsomething);
			}
		}

		public static void ForgetAll()
		{
			maxIndex=OptionMemory.ChipComplement;
			memory = new bool[maxIndex];
		}

		
		/// <summary>
		/// Scans remembered, unflipped chips in random order and returns the first one that matches
		/// the flag test. If nothing matches, it returns 0 with ready left false; 0 is also a valid
		/// chip, so callers must check ready.
		/// </summary>
		private static int InMem(int upColor, int downColor, int flag)
		{
			// flag 1 = upColor in mem
			// flag 2 = downColor in mem
			// flag 3 = upColor and downColor back to back in mem
			// flag 4 = upColor !=front
			// flag 5 = downColor !=front
			// flag 6 = add
			// flag 7 = sub

			
			ready = false;
			
			int i;
			List<int> myList = TakeRandomList(maxIndex);
			for (int ii = 0; ii < maxIndex; ii++) 
			{
				i = myList[ii];
				if( memory[i] && !ready && !flippedVector[i] )
				{	
					switch ( flag )
					{	
						case 1:
							if ( upColor == fCVector[i] )
							{	ready = true;
								return i;
							}
							break;
						case 2:
							if ( downColor == bCVector[i] )
							{	ready = true;
								return i;
							}
							break;
						case 3:
							if ( downColor == bCVector[i] && upColor == fCVector[i])
							{ 	ready = true;
								return i;
							}
							break;
						case 4:
							if ( upColor != fCVector[i] )
							{	ready = true;
								return i;
							}
							break;
						case 5:
							if ( downColor != bCVector[i] )
							{	ready = true;
								return i;
							}
							break;
						case 6:
							if ( downColor == bCVector[i] )
							{	if ( missionColorVector[fCVector[i]] == 0 || diffVector[fCVector[i]] > 0)
								{	ready = true;
									return i;
								}
							}
							break;
						case 7:
							if ( upColor == fCVector[i] )
							{	if ( missionColorVector[bCVector[i]] == 0 || diffVector[bCVector[i]] < 0)
								{	ready = true;
									return i;
								}
							}
							break;
					}
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Returns colour indices ordered by descending absolute difference. For diffVector
		/// [0,-3,2] the bubble sort gives [0,2,1], and reversing that gives [1,2,0].
		/// </summary>
		private static int[] MaxPosNegArray()
		{
			int[] absIndexSortVector = new int[maxColor];
			for (int i=0;i<maxColor;i++)
				absIndexSortVector[i]=i;
			
			for(int i=maxColor-1;i>=0;i--){
				int temp=0;
				for(int j=0;j<i;j++)
					if(Math.Abs(diffVector[absIndexSortVector[j]]) > Math.Abs(diffVector[absIndexSortVector[j+1]]))
					{
						temp=absIndexSortVector[j];
						absIndexSortVector[j]=absIndexSortVector[j+1];
						absIndexSortVector[j+1]=temp;
					}
			}
			Array.Reverse(absIndexSortVector);
			return absIndexSortVector;
		}
		
		private static int MaxPositivNegativ(int isntColor)
		{
			int maxPo=0;
			int maxNe=0;
			posOrNeg=0;
			for (int i=0;i<=OptionMemory.MaxColor;i++)
			{
				if ( i!=isntColor)
				{
					if ( diffVector[maxPo] > diffVector[i] ) maxPo=i;
					if ( diffVector[maxNe] < diffVector[i] ) maxNe=i;
					posOrNeg = posOrNeg + diffVector[i];
				}
			}

			if (posOrNeg <= 0) 
				return maxPo; 
			else 
				return maxNe; 
		}
		

		/// <summary>
		/// Always returns true; the actual result is the chip stored in index.
		/// </summary>
		public static bool Decision(int rotationCount, int absDiffVektor, int sumDiffVektor, int[] diffVektor, bool[] flippedVektor, int[] frontColorVektor, int[] backColorVektor)
		{
			// Algorithmus December 2011
			int A = rotationCount;
			int B = absDiffVektor; 
			int S = sumDiffVektor;
			diffVector = diffVektor;
			// VariedColors reads diffVector, so it must run after the assignment above.
			int C = VariedColors();
			flippedVector = flippedVektor;
			bCVector = backColorVektor;
			fCVector = frontColorVektor;
			maxColor = OptionMemory.MaxColor;
			maxIndex = OptionMemory.ChipComplement;

			ablauf = "A:" + A + " B:" + B + " S:" + S + " VC:" + C + " E:";

			// Integer division truncates. For B=5, S=2 and A=3, (5+2)/2=3 is not greater than 3,
			// so this branch is skipped.
			if ( ( (B+S)/2 ) > A )		
			{	
				ablauf += "1 ";
				P4();
			}
			
			else if ( ( B > A ) && ( (A+C-1) >= B ) )	
			{
				ablauf += "2 ";
				P4();
			}

			else if ( ( B < A ) && ( B == 0 ))	
			{
				ablauf += "3 ";
				P3();
			}

			else if ( ( B <= A ) && (B > 0 ) && (A > 1 ) ) 	
			{
				ablauf += "4 ";
				P4();
			}
			
			else if ( ( B <= A ) && ( B > 0) && ( A ==1) ) 
			{	
				ablauf += "5 ";
				P2();
			}
			
			else
			{
				ablauf += "KEINE GEFUNDEN ";
				P5();	// Max Absolut
				return true;
			}			
			return true;
		}

		/// <summary>
		/// Picks a random unflipped chip from 0 to maxIndex-1.
		/// </summary>
		private static void P1()		// no basis
		{	
			ablauf += " P1,";
			do
			{
				index = RandomHelper.Next(0,maxIndex);
			} while (flippedVector[index]==true);
			ablauf += " Chip:" + index;
		}
		
		/// <summary>
		/// Walks the colours by descending absolute difference while they are in the mission and
		/// still differ. For a negative difference it wants a remembered chip whose back shows that
		/// colour (flag 6). For a positive difference it wants one whose front shows it (flag 7).
		/// If none is found it falls back to P5.
		/// </summary>
		private static void P2()		// eins zu hoch oder eins zu niedrig  basis 5.12.
		{	
			ablauf += " P2:";
			int[] maxPNvector = MaxPosNegArray();
			int maxPNcolor=0;
			int i=0;
			maxPNcolor = maxPNvector[i];
			if ( diffVector[maxPNcolor] != 0  && missionColorVector[maxPNcolor] !=0 )
			{
				do
				{
					ready = false;
					ablauf += " maxPN:";
					ablauf += maxPNcolor;
					posOrNeg = diffVector[maxPNcolor];
					ablauf += " PoN:";
					ablauf += posOrNeg;
					if (posOrNeg < 0 )
					{
						int chipNo = InMem(maxPNcolor,maxPNcolor,6);
						if (ready)
						{
							index = chipNo;
							ablauf += " Chip:" + chipNo;
							return;
						}
					}
					else if (posOrNeg > 0)
					{
						int chipNo = InMem(maxPNcolor,maxPNcolor,7);
						if (ready)
						{
							index = chipNo;
							ablauf += " Chip:" + chipNo;
							return;
						}	
					}
					i++;
					if (i == maxColor) break;
					maxPNcolor = maxPNvector[i];
				} while ( missionColorVector[maxPNcolor] !=0 && diffVector[maxPNcolor] != 0 );
			}
			P5();
		}
				
		/// <summary>
		/// Tries colours outside the mission in random order. For each one it looks for a
		/// remembered chip with that front colour whose back colour is outside the mission or has a
		/// negative difference. Exceptions in one iteration are swallowed and the loop continues.
		/// If nothing is found it falls back to P6.
		/// </summary>
		private static void P3()		// nix geht
		{	
			ablauf += " P3,";
			int colorNo=0;
			int downColor=0;
			ready = false;
			
			List<int> myList = TakeRandomList(maxColor);
			for(int i=0;i<maxColor;i++)
			{
				try
				{
					colorNo = myList[i];
					if ( (missionColorVector[colorNo] == 0) &&  !ready )
					{
						int chipNo = InMem(colorNo,downColor,7);
						if (ready)
						{	
							index = chipNo;
							ablauf += " Chip:" + chipNo;
							return;
						}
					}
				}
				catch (Exception e)
				{
					string.Concat(e.ToString()," Error in P3");
				}
			} 
			P6();
		}
		
		/// <summary>
		/// Takes the colours in shuffled order as candidates. Each one
		/// with a negative difference is paired with one that has a positive difference, taken from
		/// the same entries in reverse. It then asks for a remembered chip with exactly that front
		/// and back. If nothing is found it falls back to P2.
		/// </summary>
		private static void P4()		// up downFontColor Differenz > 1 jeweils
		{	
			ablauf += " P4,";
			
			int upColor=0;
			int downColor=0;
			ready = false;
			
			List<int> myList = TakeRandomList(maxColor);
			for (int upperFontColor = 0; upperFontColor < maxColor; upperFontColor++)
			{
				try
				{
					upColor = myList[upperFontColor];
					if ( diffVector[upColor] < 0 && !ready )
					{
						for (int lowerFontColor=0;lowerFontColor<maxColor;lowerFontColor++)
						{
							downColor= myList[maxColor-1-lowerFontColor];
							if ( diffVector[downColor] > 0 && ! ready )
							{
								int chipNo = InMem(upColor,downColor,3);
								if (ready)
								{	
									index = chipNo;
									ablauf += " Chip:" + chipNo;
									return;
								}
							}
						}
					}
				} 
				catch (Exception e)
				{
					string.Concat(e.ToString()," Error in P4");
				}
			}
			P2();
		}

		/// <summary>
		/// Unlike P2 to P4, this strategy chooses chips the opponent does not remember, in random
		/// order. When the largest-difference colour is negative, it takes a chip whose front is
		/// another colour; unless Cleverness is 1, that front colour must also be outside the
		/// mission or have a positive difference. When the difference is positive, it takes a chip
		/// showing that colour. If nothing is found it falls back to P1.
		/// </summary>
		private static void P5()		// maximale Differenz -> keiner
		{	
			ablauf += " P5,";
			List<int> myList = TakeRandomList(maxIndex);
			int[] maxPNvector = MaxPosNegArray();
			int i=0;
			int maxPNcolor=maxPNvector[i];
			if ( diffVector[maxPNcolor] != 0  && missionColorVector[maxPNcolor] !=0 )
			{
				do
				{
					ablauf += " maxPN:";
					ablauf += maxPNcolor;
					posOrNeg = diffVector[maxPNcolor];
					ablauf += " PoN:";
					ablauf += posOrNeg;
					ready = false;
					if (posOrNeg < 0 )
					{
						for (int ii = 0; ii < maxIndex; ii++) 
						{
							int chipNo= myList[ii];
							try
							{
								bool frontColorWanted;
								int frontColor;
								frontColorWanted = true;
								frontColor = fCVector[chipNo];
								if ( OptionMemory.Cleverness != 1)
								{
									frontColorWanted = missionColorVector[frontColor] == 0 || diffVector[frontColor] > 0 ;
								}
								
								if ( frontColor != maxPNcolor && !flippedVector[chipNo] && !memory[chipNo] )
								{
									if ( frontColorWanted )
									{	
										index = chipNo;
										ablauf += " Chip:" + chipNo;
										return;										
									}
								}
							}

							catch (Exception e)
							{
								Console.WriteLine("{0} First exception caught.", e);
								ablauf += "CATCH";
								throw new Exception("P5(): maxIndex= " + maxIndex + " i=" + ii + " chipNo=" + chipNo);
							}
						}
					}
					else if (posOrNeg > 0)
					{
						for (int ii = 0; ii < maxIndex; ii++)
						{
							int chipNo= myList[ii];
							if ( fCVector[chipNo] == maxPNcolor && !flippedVector[chipNo] && !memory[chipNo] )
							{
								index = chipNo;
								ablauf += " Chip:" + chipNo;
								return;										
							}
						}
					}
					else if (posOrNeg == 0)
					{
						ablauf += " NEW ";
						if ( OptionMemory.Cleverness < 1 ) break;
						P6();
						break;
					}
					i++;
					if (i == maxColor) break;
					maxPNcolor = maxPNvector[i];
				} while ( missionColorVector[maxPNcolor] !=0 && diffVector[maxPNcolor] != 0 );
			}
					
			P1();
		}

		/// <summary>
		/// Chooses an unremembered, unflipped chip whose front colour is outside the mission;
		/// otherwise it falls back to P1.
		/// </summary>
		private static void P6()		// neue farbe aufmachen
		{	
			ablauf += " P6,";
			List<int> myList = TakeRandomList(maxIndex);
			for (int ii = 0; ii < maxIndex; ii++) 
			{
				try
				{
					int chipNo= myList[ii];
					if (missionColorVector[fCVector[chipNo]] == 0 && !flippedVector[chipNo] && !memory[chipNo])
					{
						index = chipNo;
						ablauf += " Chip:" + chipNo;
						return;
					}
				}
				catch (Exception e)
				{
					string.Concat(e.ToString()," Error in P6");
				}
			}
			P1();
		}
		/// <summary>
		/// Counts the colours whose difference is not zero; [0,-2,1] gives 2.
		/// </summary>
		private static int VariedColors()
		{
			int result = 0;
			foreach (int dv in diffVector)
			{
				if (dv!=0) 
				{
					result ++;
				}
			}
			return result;
		}
	}
}
