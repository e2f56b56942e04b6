/*
 * Block is one sliding piece of a 6×6 puzzle grid. It stores the cells it covers as MatrixIndex
 * entries and is dragged along its own axis by an Android touch. On release it snaps to a whole
 * cell and animates there. Drag limits come from scanning BlocksField for empty cells beside the
 * block, and the field's states are rebuilt from every block's indices. The red block may run past
 * column 5, and reaching column 6 reports the win.
 */
using UnityEngine;
using System;

public class Block : MonoBehaviour
{
    public enum BlockOrientation
	{
		Vertical,
		Horizontal
	};

	public enum MoveDirection
	{
		right,
		left,
		up,
		down

	}

    private int numberCells;
    /// <summary>
    /// Covered cells starting from the top-left one; indices[0] is the anchor that positions and
    /// every edge scan are taken from.
    /// </summary>
    private MatrixIndex[] indices;
    private BlockOrientation orientation;
    private bool isRed = false;

    private float moveTime = 0.2f;
    private bool isMoving = false;

    private Vector3 tempStartPos;
    private Vector3 tempEndPos;
    private MoveDirection tempDirection;

    private float tempTimer;

    /// <summary>
    /// Pointer position of the previous drag frame, so each frame moves by the change since the
    /// last frame, not since the touch began.
    /// </summary>
    private Vector3 dragStartMousePos;
    private Vector3 dragCurMousePos;
    private bool dragging;

	private Vector3 touchBegin;
	private Vector3 touchEnd;




    /// <summary>
    /// Must run before SetRowCol or any scan, since they all read the indices array; the array
    /// reference is kept, so later index changes show through the caller's array.
    /// </summary>
    public void Init(int numCells, BlockOrientation orient, MatrixIndex[] indices, bool isRed)
    {
        this.orientation = orient;
        this.numberCells = numCells;
        this.indices = indices;
        this.isRed = isRed;
    }

    public void SetRowCol(int row, int col)
    {
        this.transform.localPosition = BlocksField.GetSingleton().GetCellPos(row, col);
        UpdateIndices(row, col); 
    }

    /// <summary>
    /// Horizontal blocks extend right and vertical ones down; e.g. a vertical 3-cell block at (1,4)
    /// covers (1,4), (2,4), (3,4).
    /// </summary>
    private void UpdateIndices(int startRow, int startCol)
    {
        if (orientation == BlockOrientation.Horizontal)
        {
            for (int i = 0; i < numberCells; i++)
            {
                indices[i].Row = startRow;
                indices[i].Column = startCol + i;
            }
            
        }
        else if (orientation == BlockOrientation.Vertical)
        {
            for (int i = 0; i < numberCells; i++)
            {
                indices[i].Row = startRow + i;
                indices[i].Column = startCol;
            }
        }

        BlocksField.GetSingleton().UpdateCellsState();
    }
 

    /// <summary>
    /// localPosition is the block's top-left corner, so a horizontal 2-cell block at column 1 has
    /// its right edge at -300 + 300 = 0.
    /// </summary>
    public float GetRightX()
    {
        
        if (orientation == BlockOrientation.Horizontal)
        {
            return this.transform.localPosition.x + BlocksField.BLOCK_SIZE * numberCells; 
        }
        else
        {
            return this.transform.localPosition.x + BlocksField.BLOCK_SIZE;  
        }
    }

    public float GetLeftX()
    {
        return this.transform.localPosition.x;  
  
    }

    public float GetUpY()
    {
        return this.transform.localPosition.y;
    }

    /// <summary>
    /// Height is subtracted because y shrinks as rows grow; it uses numberCells for either
    /// orientation but is only called for vertical blocks.
    /// </summary>
    public float GetDownY()
    {
        return this.transform.localPosition.y - BlocksField.BLOCK_SIZE * numberCells; 
    }

    /// <summary>
    /// Walks left through empty cells and returns the left edge of the last empty one. Example:
    /// block at column 3, column 2 empty, column 1 filled stops at 1 and gives -450 + 2*150 = -150.
    /// </summary>
    public float GetLeftAllowedXFor(int column)
    {
        int leftColumn = column - 1;
        int row = indices[0].Row;

        while (leftColumn >= 0)
        {
            if (!BlocksField.GetSingleton().IsEmpty(row, leftColumn))
            {
                break;
            }

            leftColumn--;
        } 
       
        return BlocksField.START_X + (leftColumn + 1) * BlocksField.BLOCK_SIZE;
    }

    /// <summary>
    /// The scan limit is column 6, or 8 for the red block; IsEmpty calls off-grid cells empty, so a
    /// red 2-cell block at column 4 with a clear path gets -450 + 8*150 = 750.
    /// </summary>
    public float GetRightAllowedXFor(int column)
    {
        int endColumn = column + numberCells;
        int row = indices[0].Row;
        int lastColumn = isRed ? 8 : 6;

        while (endColumn < lastColumn)
        {
          if (!BlocksField.GetSingleton().IsEmpty(row, endColumn))
          {
            break;
          }
          
            endColumn++;
        }

        return BlocksField.START_X + (endColumn ) * BlocksField.BLOCK_SIZE;
    }

    /// <summary>
    /// Upward mirror of the left scan: row 3 with rows 2 and 1 empty and row 0 filled gives 450 -
    /// 1*150 = 300.
    /// </summary>
    public float GetUpAllowedYFor(int row)
    {
        int upRow = row - 1;
        int column = indices[0].Column;

        while (upRow >= 0)
        { 
            if (!BlocksField.GetSingleton().IsEmpty(upRow, column))
            {
                break;
            }
            upRow--;
        } 
 
        return BlocksField.START_Y - (upRow + 1) * BlocksField.BLOCK_SIZE;
    }

    public float GetDownAllowedYFor(int row)
    {
        int downRow = row + numberCells;
        int column = indices[0].Column;

        while (downRow < 6)
        {
            if (!BlocksField.GetSingleton().IsEmpty(downRow, column))
            {
                break;
            }
            
            downRow++;
        } 

        return BlocksField.START_Y - (downRow) * BlocksField.BLOCK_SIZE;
    }

    /// <summary>
    /// Lets BlocksField rebuild cell states and lets the drop logic tell this block's own cells
    /// from another block's.
    /// </summary>
    public bool ContainsIndices(int row, int col)
    {
        foreach (MatrixIndex index in this.indices)
        {
            if (index.Row == row && index.Column == col)
            {
                return true; 
            }
        }

        return false; 
    }

    /// <summary>
    /// Clamps a horizontal step so the edge stops exactly at the scan limit. Example: right edge 0,
    /// limit 150, dx 200 gives true with moddx 150. A gap of 0 gives false, as do vertical blocks.
    /// </summary>
    bool IsAllowedDragX(float dx, out float moddx)
    {
        moddx = dx; 
        if (orientation == BlockOrientation.Horizontal)
        {
            float leftX = GetLeftAllowedXFor(indices[0].Column);
            float rightX = GetRightAllowedXFor(indices[0].Column);

            if (dx > 0)
            {
                if (GetRightX() + dx < rightX)
                {
                    return true;
                }
                else
                {
                    float overlappedFor = rightX - GetRightX();
                    if (overlappedFor > 0)
                    {
                        moddx = overlappedFor;
                        return true;
                    }
                }
            } 
            else
            {
                if (GetLeftX() + dx > leftX)
                {
                    return true;
                }
                else
                {
                    float overlappedFor = leftX - GetLeftX();
                    if (overlappedFor < 0)
                    {
                        moddx = overlappedFor;
                        return true;
                    }
                }
            }
        }
        return false; 
    }

    bool IsAllowedDragY(float dy, out float moddy) 
    {
        moddy = dy; 
        if (orientation == BlockOrientation.Vertical)
        {
            float upY = GetUpAllowedYFor(indices[0].Row);
            float downY = GetDownAllowedYFor(indices[0].Row);

            if (dy > 0)
            {
                if (GetUpY() + dy < upY)
                {
                    return true;
                }
                else
                {
                    float overlappedFor = upY - GetUpY();
                    if (overlappedFor > 0)
                    {
                        moddy = overlappedFor;
                        return true;
                    }
                } 
            }
            else
            {
                if (GetDownY() + dy > downY)
                {
                    return true;
                }
                else
                {
                    float overlappedFor = downY - GetDownY();
                    if (overlappedFor < 0)
                    {
                        moddy = overlappedFor;
                        return true;
                    }
                } 
            }
        }
        return false;
    }

    /// <summary>
    /// Field states are not refreshed here; that happens when the snap animation ends.
    /// </summary>
    public void SetIndicesToColumn(int col)
    {
        if (orientation == BlockOrientation.Horizontal)
        {
            for (int i = 0; i < numberCells; i++)
            {
                indices[i].Column = col + i;
            }
        }
    }

    public void SetIndicesToRow(int row)
    {
        if (orientation == BlockOrientation.Vertical)
        {
            for (int i = 0; i < numberCells; i++)
            {
                indices[i].Row = row + i;
            }
        }
    }

    private void MoveToCell(int row, int col)
    {
        tempStartPos = this.transform.localPosition;
        tempEndPos = BlocksField.GetSingleton().GetCellPos(row, col);
        tempTimer = 0; 
        isMoving = true; 
    }

    void Update()
    {
        if (isMoving)
        {
            tempTimer += Time.deltaTime;
            
            float t = tempTimer / moveTime;
            Vector3 pos = Vector3.Lerp(tempStartPos, tempEndPos, t);
            this.transform.localPosition = pos;
            // Cell states are rebuilt only after the slide ends, although the indices were already
            // set at drop time.
            if (t >= 1)
            {
                isMoving = false;
                this.transform.localPosition = tempEndPos;

                BlocksField.GetSingleton().UpdateCellsState();
            }
        }

        if (!BlocksField.GetSingleton().IsInputLocked())
        {
            if (!BlocksField.GetSingleton().IsInputLocked())
            {
                if (Application.platform == RuntimePlatform.Android)
                {
					
                    if (Input.touchCount > 0)
                    {
						if (!dragging)
						{
							// A drag starts only when the camera ray hits an object with this
							// block's name; CreateBlock appends a GUID so blocks from one prefab
							// have different names.
							if (SceneUtils.MainCameraRaycastName(Input.touches[0].position) == this.gameObject.name)
							{
								dragStartMousePos = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
								 
								touchBegin = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
								dragging = true;
								return;
							}
						}
						else 
						{
						 
							Touch touch = Input.touches[0];
							if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
							{
   
                                // The delta since the last frame is clamped and applied on the
                                // block's own axis only.
                                dragCurMousePos = Camera.main.ScreenToWorldPoint(touch.position);
								float dx = dragCurMousePos.x - dragStartMousePos.x;
								float dy = dragCurMousePos.y - dragStartMousePos.y;
                                dragStartMousePos = dragCurMousePos;

								if (orientation == BlockOrientation.Horizontal)
								{
									if (dx != 0)
									{ 
										float modDx = 0;
										if (IsAllowedDragX(dx, out modDx))
										{
                                            this.transform.localPosition += new Vector3(modDx, 0, 0); 
										}
									}
							}
									else if (orientation == BlockOrientation.Vertical)
									{
										 if (dy != 0)
									{
 
										float modDy = 0;
										if (IsAllowedDragY(dy, out modDy))
										{
                                            this.transform.localPosition += new Vector3(0, modDy, 0);
										}
									}
									}
								return;
								}
							
							else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
							{
								// On release the sign of the whole drag picks the snap direction,
								// and the edge facing that way picks the target cell.
								dragging = false;
								touchEnd = Camera.main.ScreenToWorldPoint(touch.position);
								
								Vector3 diff = touchEnd - touchBegin;
								
								if (this.orientation == BlockOrientation.Horizontal)
								{
									if (diff.x >= 0) // right
									{
										// Take the column holding the right edge and step back if
										// another block fills it. Example: a 2-cell block with its
										// right edge at x = -100 is in column 2 (-150 <= x < 0).
										// If that column is empty, the block snaps to columns 1–2.
										int col = BlocksField.GetSingleton().GetColForX(GetRightX(), isRed);
										if (!BlocksField.GetSingleton().IsEmpty(indices[0].Row, col))
										{
											if (!ContainsIndices(indices[0].Row, col))
											{
												col--;
											}
										}
 
										this.MoveToCell(indices[0].Row, col - (numberCells - 1));
										this.SetIndicesToColumn(col - (numberCells - 1));
									}
									else // left
									{
										int col = BlocksField.GetSingleton().GetColForX(GetLeftX(), isRed);
										this.MoveToCell(indices[0].Row, col);
										this.SetIndicesToColumn(col);

									}
								}

								if (this.orientation == BlockOrientation.Vertical)
								{
									if (diff.y >= 0) // top
									{
										int row = BlocksField.GetSingleton().GetRowForY(GetUpY());
										this.MoveToCell(row, indices[0].Column);
										this.SetIndicesToRow(row);
									}
									else //down
									{
										// One block-length below the top edge's row, stepped back
										// if another block fills it or if it is past row 5.
										// Example: a 2-cell block with its top at y = 100 is in
										// row 2, giving row 4. If row 4 is empty, the block snaps
										// to rows 3–4.
										int row = BlocksField.GetSingleton().GetRowForY(GetUpY()) + (numberCells);
										if (!BlocksField.GetSingleton().IsEmpty(row, indices[0].Column))
										{
											if (!ContainsIndices(row, indices[0].Column))
											{ 
												row--;
											}
										}
										if (row >= 6)
										{
											row--;
										}
										this.MoveToCell(row - (numberCells - 1), indices[0].Column);
										this.SetIndicesToRow(row - (numberCells - 1));
									}
								}
								return;
							}
						}
                        
                    }
                }
            }
        }

        // Returns above skip this check for that frame; IsWinned stops it from reporting twice.
        if (!BlocksField.GetSingleton().IsWinned())
        {
            if (isRed)
            {
                if (indices[0].Column == 6)
                {
                    BlocksField.GetSingleton().OnWinned();
                }
            }
        }
           
    }

    public MatrixIndex[] GetIndices()
    {
        return indices;
    }

    /// <summary>
    /// Only horizontal 2-cell blocks have a red prefab. The object is renamed for the touch test,
    /// initialised, then handed to the field, which positions it and marks its cells.
    /// </summary>
    public static void CreateBlock(BlockOrientation orient, MatrixIndex[] indices , bool isRed)
    {
        GameObject prefab = null;
        switch (orient)
        {
            case BlockOrientation.Horizontal:
                if(indices.Length == 2)
                {
                if (!isRed)
                {
                prefab = (GameObject)Resources.Load("Blocks/hor_2", typeof(GameObject));
                }
                else
                {
                     prefab = (GameObject)Resources.Load("Blocks/hor_2_red", typeof(GameObject));
                }
                }
                else if (indices.Length == 3)
                {
                     prefab = (GameObject)Resources.Load("Blocks/hor_3", typeof(GameObject));
                }
                break; 

            case BlockOrientation.Vertical:
                if(indices.Length == 2)
                {
                prefab = (GameObject)Resources.Load("Blocks/ver_2", typeof(GameObject));
                }
                else if (indices.Length == 3)
                {
                     prefab = (GameObject)Resources.Load("Blocks/ver_3", typeof(GameObject));
                }
                break;   
        } 

        GameObject blockMono = ObjectUtils.CreateGameObject(prefab, 0, 0, 00);
  
        blockMono.name += Guid.NewGuid().ToString();

        blockMono.GetComponent<Block>().Init(indices.Length, orient, indices, isRed);
  
        BlocksField.GetSingleton().AddBlock(blockMono.GetComponent<Block>());

 
    }
}
