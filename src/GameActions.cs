/*
 * Finds a route for a ball across a 9 by 9 board whose cells are numbered row*9+column, moving
 * only left, right, up and down through empty cells. findPath grows branches outward from
 * selectedBall. Each branch keeps its own set of visited cells, and a shared board array closes
 * every cell that is occupied or already reached by some branch. A step is refused if the new cell
 * would sit beside one of the branch's own earlier cells across the direction of travel. On
 * reaching destination the method returns that branch's visited cells without the start; if no
 * route is found it returns an all-false array.
 */
using Xamarin.Forms;

namespace Lines
{
	internal class GameActions
	{
		/// <summary>
		/// cellsArray holds 81 cells, and any value above zero counts as occupied. The result is
		/// the winning branch's visited set, so the caller reads it as a mask of path cells. A
		/// destination that is already occupied is blocked by workArr and can never be reached.
		/// </summary>
		public bool[] findPath(byte[] cellsArray, int destination, byte selectedBall)
		{
			// Shared by all branches: true for occupied cells and for every cell that some branch
			// has already claimed.
			var workArr = new bool[81];
			// Row k is the visited set of branch k, and packOfCells[k] is that branch's current
			// head; branch 0 starts with only selectedBall marked.
			var membershipTableArray = new bool[1000000][];
			membershipTableArray[0] = new bool[81];
			for (byte i = 0; i < 81; i++)
			{
				membershipTableArray[0][i] = false;
			}
			for (byte i = 0; i < 81; i++)
			{
				workArr[i] = cellsArray[i] > 0;
			}
			var packOfCells = new byte[1000000];
			membershipTableArray[0][selectedBall] = true;
			packOfCells[0] = selectedBall;
			int currentNumberOfCellsInPack = 1;
			int numberOfCellInAnswerPack = 0;
			bool right = false;
			bool left = false;
			bool down = false;
			bool up = false;
			bool searching = true;
			do
			{
				bool noAvailableCells = true;
				// Only branches that existed when the round began are expanded. New branches wait
				// for the next round, so each head moves at most one cell per round.
				int bufNumberOfCells = currentNumberOfCellsInPack;
				bool branchGrew;
				for (int i = 0; i < bufNumberOfCells; i++)
				{
					branchGrew = false;
					//движение вправо
					if ((packOfCells[i] % 9 != 8) && (!workArr[packOfCells[i] + 1]) && (!membershipTableArray[i][packOfCells[i] + 1]))
					{
						// Row 0 has no row above, so only the cell below the target is checked.
						// For a middle cell such as 40 moving right to 41, the check covers 32 and
						// 50, so the branch never steps beside a cell it has already used.
						if (((packOfCells[i] / 9) == 0) && (!membershipTableArray[i][packOfCells[i] + 1 + 9]))
						{
							right = true;
						}
						if (((packOfCells[i] / 9) == 8) && (!membershipTableArray[i][packOfCells[i] + 1 - 9]))
						{
							right = true;
						}
						if (((packOfCells[i] / 9) != 0) && ((packOfCells[i] / 9) != 8) && (!membershipTableArray[i][packOfCells[i] + 1 - 9])
							&& (!membershipTableArray[i][packOfCells[i] + 1 + 9]))
						{
							right = true;
						}
					}
					// Each successful direction appends a new branch that copies the parent's
					// visited set plus the new cell. A cell that a branch has reached is closed to
					// the others, so there are no more branches than cells.
					if (right)
					{
						membershipTableArray[currentNumberOfCellsInPack] = new bool[81];
						currentNumberOfCellsInPack++;
						branchGrew = true;
						for (int o = 0; o < 81; o++)
						{
							membershipTableArray[currentNumberOfCellsInPack - 1][o] = membershipTableArray[i][o];
						}
						membershipTableArray[currentNumberOfCellsInPack - 1][packOfCells[i] + 1] = true;
						workArr[packOfCells[i] + 1] = true; // the first branch to reach a cell keeps it
						packOfCells[currentNumberOfCellsInPack - 1] = (byte)(packOfCells[i] + 1);
						if (packOfCells[currentNumberOfCellsInPack - 1] == destination)
						{
							searching = false;
							numberOfCellInAnswerPack = currentNumberOfCellsInPack - 1;
						}
					}
					right = false;
					//движение влево
					if ((packOfCells[i] % 9 != 0) && (!workArr[packOfCells[i] - 1]) && (!membershipTableArray[i][packOfCells[i] - 1]))
					{
						if (((packOfCells[i] / 9) == 0) && (!membershipTableArray[i][packOfCells[i] - 1 + 9]))
						{
							left = true;
						}
						if (((packOfCells[i] / 9) == 8) && (!membershipTableArray[i][packOfCells[i] - 1 - 9]))
						{
							left = true;
						}
						if (((packOfCells[i] / 9) != 0) && ((packOfCells[i] / 9) != 8) && (!membershipTableArray[i][packOfCells[i] - 1 - 9]) &&
							(!membershipTableArray[i][packOfCells[i] - 1 + 9]))
						{
							left = true;
						}
					}
					if (left)
					{
						membershipTableArray[currentNumberOfCellsInPack] = new bool[81];
						currentNumberOfCellsInPack++;
						branchGrew = true;
						for (int o = 0; o < 81; o++)
						{
							membershipTableArray[currentNumberOfCellsInPack - 1][o] = membershipTableArray[i][o];
						}
						membershipTableArray[currentNumberOfCellsInPack - 1][packOfCells[i] - 1] = true;
						workArr[packOfCells[i] - 1] = true; // the first branch to reach a cell keeps it
						packOfCells[currentNumberOfCellsInPack - 1] = (byte)(packOfCells[i] - 1);
						if (packOfCells[currentNumberOfCellsInPack - 1] == destination)
						{
							searching = false;
							numberOfCellInAnswerPack = currentNumberOfCellsInPack - 1;
						}
					}
					left = false;
					//движение вверх
					if ((packOfCells[i] / 9 != 0) && (!workArr[packOfCells[i] - 9]) && (!membershipTableArray[i][packOfCells[i] - 9]))
					{
						// The same side check is turned for vertical moves: a target in column 0
						// or column 8 tests one neighbour, and any other column tests both.
						if (((packOfCells[i] % 9) == 0) && (!membershipTableArray[i][packOfCells[i] - 9 + 1]))
						{
							up = true;
						}
						if (((packOfCells[i] % 9) == 8) && (!membershipTableArray[i][packOfCells[i] - 9 - 1]))
						{
							up = true;
						}
						if (((packOfCells[i] % 9) != 0) && ((packOfCells[i] % 9) != 8) && (!membershipTableArray[i][packOfCells[i] - 9 - 1]) &&
							(!membershipTableArray[i][packOfCells[i] - 9 + 1]))
						{
							up = true;
						}
					}
					if (up)
					{
						membershipTableArray[currentNumberOfCellsInPack] = new bool[81];
						currentNumberOfCellsInPack++;
						branchGrew = true;
						for (int o = 0; o < 81; o++)
						{
							membershipTableArray[currentNumberOfCellsInPack - 1][o] = membershipTableArray[i][o];
						}
						membershipTableArray[currentNumberOfCellsInPack - 1][packOfCells[i] - 9] = true;
						workArr[packOfCells[i] - 9] = true; // the first branch to reach a cell keeps it
						packOfCells[currentNumberOfCellsInPack - 1] = (byte)(packOfCells[i] - 9);
						if (packOfCells[currentNumberOfCellsInPack - 1] == destination)
						{
							searching = false;
							numberOfCellInAnswerPack = currentNumberOfCellsInPack - 1;
						}
					}
					up = false;
					//движение вниз
					if ((packOfCells[i] / 9 != 8) && (!workArr[packOfCells[i] + 9]) && (!membershipTableArray[i][packOfCells[i] + 9]))
					{
						if (((packOfCells[i] % 9) == 0) && (!membershipTableArray[i][packOfCells[i] + 9 + 1]))
						{
							down = true;
						}
						if (((packOfCells[i] % 9) == 8) && (!membershipTableArray[i][packOfCells[i] + 9 - 1]))
						{
							down = true;
						}
						if (((packOfCells[i] % 9) != 0) && ((packOfCells[i] % 9) != 8) && (!membershipTableArray[i][packOfCells[i] + 9 - 1]) &&
							(!membershipTableArray[i][packOfCells[i] + 9 + 1]))
						{
							down = true;
						}
					}
					if (down)
					{
						membershipTableArray[currentNumberOfCellsInPack] = new bool[81];
						currentNumberOfCellsInPack++;
						branchGrew = true;
						for (int o = 0; o < 81; o++)
						{
							membershipTableArray[currentNumberOfCellsInPack - 1][o] = membershipTableArray[i][o];
						}
						membershipTableArray[currentNumberOfCellsInPack - 1][packOfCells[i] + 9] = true;
						workArr[packOfCells[i] + 9] = true; // the first branch to reach a cell keeps it
						packOfCells[currentNumberOfCellsInPack - 1] = (byte)(packOfCells[i] + 9);
						if (packOfCells[currentNumberOfCellsInPack - 1] == destination)
						{
							searching = false;
							numberOfCellInAnswerPack = currentNumberOfCellsInPack - 1;
						}
					}
					down = false;
					// The parent's slot is reused for its last child, which replaces the parent
					// and lowers the count by one. A parent with several children leaves the other
					// children at the end of the list.
					if (branchGrew)
					{
						noAvailableCells = false;
						for (int o = 0; o < 81; o++)
						{
							membershipTableArray[i][o] = membershipTableArray[currentNumberOfCellsInPack - 1][o];
						}
						packOfCells[i] = packOfCells[currentNumberOfCellsInPack - 1];
						currentNumberOfCellsInPack -= 1;
						branchGrew = false;
						if (!searching)
						{
							// If the answer is the child just moved into slot i, its index is now
							// i; otherwise it keeps the index where it was appended.
							if (numberOfCellInAnswerPack != currentNumberOfCellsInPack)
							{
								break;
							}
							numberOfCellInAnswerPack = i;
							break;
						}
					}
				}
				// A round in which no branch grew, or a count of 100000 branches, ends the search
				// with branch 0 cleared, so the result is all false.
				if (noAvailableCells || (currentNumberOfCellsInPack >= 100000))
				{
					searching = false;
					numberOfCellInAnswerPack = 0;
					for (byte i = 0; i < 81; i++)
					{
						membershipTableArray[numberOfCellInAnswerPack][i] = false;
					}
				}
			}
			while (searching);
			// Removing the start cell leaves only the cells stepped through, up to and including
			// destination.
			membershipTableArray[numberOfCellInAnswerPack][selectedBall] = false;
			return membershipTableArray[numberOfCellInAnswerPack];
		}
	}
}
