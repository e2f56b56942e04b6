/*
 * Holds the 6×6 grid that all blocks reach through the singleton: cell states, geometry constants
 * and cell/position conversion. States are not tracked move by move; UpdateCellsState rebuilds
 * them from every registered block's indices. Init must run before any block is added, since
 * adding refreshes the cells.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlocksField : Singleton<BlocksField>
{
    public enum CellState
    {
        Empty,
        Filled
    }

    public class BlocksFieldCell
    {
        public int Row { get; set; }
        public int Column { get; set; }
        public CellState State { get; set; }
    }
    /// <summary>
    /// The grid spans -450 to 450 on both axes, with row 0 at the top.
    /// </summary>
    public const float BLOCK_SIZE = 150;
    public const float START_X = -450;
    public const float START_Y = 450;
    private BlocksFieldCell[,] cells;
    List<Block> blocks = new List<Block>();

    private bool inputLocked;

    private bool isWinned = false; 
    public bool IsInputLocked()
    {
        return inputLocked;
    }

    public void SetInputLocked(bool val)
    {
        inputLocked = val;
    }

    public bool IsWinned()
    {
        return isWinned; 
    }

    public void SetWinned()
    {
        isWinned = true; 
    }

    public void OnWinned()
    {
        SetWinned();
        Debug.Log("you winned");
    }

    public void Init()
    {
        cells = new BlocksFieldCell[6, 6];
        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                cells[i, j] = new BlocksFieldCell()
                {
                    Row = i,
                    Column = j,
                    State = CellState.Empty
                };
            }
        }  
    }

    /// <summary>
    /// Off-grid cells count as empty, so edge scans stop at their loop bounds and the red block can
    /// leave the grid.
    /// </summary>
    public bool IsEmpty(int row, int col)
    {
        if (row >= 0 && row < 6 &&  col >= 0 && col < 6)
        {
            return cells[row, col].State == CellState.Empty;
        }

        return true;
    }

    public BlocksFieldCell GetCell(int row, int col)
    {
        return cells[row, col]; 
    }

    /// <summary>
    /// SetRowCol refreshes cells before the block is in the list, so the refresh after Add is what
    /// marks its cells.
    /// </summary>
    public void AddBlock(Block block)
    {
        block.transform.parent = this.transform;
        block.SetRowCol(block.GetIndices()[0].Row, block.GetIndices()[0].Column);
        blocks.Add(block);
        UpdateCellsState();
    }

    public Vector3 GetCellPos(int row, int col)
    {
        return new Vector3(START_X + col * BLOCK_SIZE, START_Y - row * BLOCK_SIZE, -0.2f);
    }

    /// <summary>
    /// Each column owns [left, right), and the last also takes its right edge. The red block gets 8
    /// columns, so x = 750 maps to 7 and x = -100 maps to 2; anything else gives -1.
    /// </summary>
    public int GetColForX(float x, bool isRed)
    {
		int needColumns = isRed ? 8 : 6;
		for (int i = 0; i < needColumns; i++)
        {
			if (i != needColumns - 1)
			{
				if (BlocksField.START_X + (i * BlocksField.BLOCK_SIZE) <= x && x < BlocksField.START_X + ((i + 1) * BlocksField.BLOCK_SIZE))
				{
					return i;
				}
			}
			else
			{
				if (START_X + i * BLOCK_SIZE <= x && x <= START_X + (i + 1 )* BLOCK_SIZE)
	            {
	                return i;
	            }
			}
        }
        return -1;
    }

    /// <summary>
    /// Rows own (bottom, top], and row 5 also takes its bottom edge, so y = 300 is row 1, not row
    /// 0.
    /// </summary>
    public int GetRowForY(float y)
    {
        for (int i = 0; i < 6; i++)
        {
             if (i != 5)
             {
             if (BlocksField.START_Y - (i) * BlocksField.BLOCK_SIZE >= y  && y > BlocksField.START_Y - (i +1) * BlocksField.BLOCK_SIZE)
             {
                 return i;
             }
             }
             else 
             {
                   if (BlocksField.START_Y - (i) * BlocksField.BLOCK_SIZE >= y && y >= BlocksField.START_Y - (i + 1) * BlocksField.BLOCK_SIZE)
             {
                 return i;
             }
            }
        }
        return -1; 
    }

    public CellState GetState(int row, int col)
    {
        return cells[row, col].State; 
    }

    /// <summary>
    /// Each cell is filled if any block covers it, otherwise empty.
    /// </summary>
    public void UpdateCellsState()
    {
        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                bool isInBlock = false;
                foreach (Block b in blocks)
                {
                    if (b.ContainsIndices(i,j))
                    {
                        isInBlock = true; 
                        break;
                    }
                }
                if (isInBlock)
                {
                    cells[i, j].State = CellState.Filled; 
                }
                else
                {
                    cells[i, j].State = CellState.Empty;
                    
                }
            } 
        }
    } 
}
