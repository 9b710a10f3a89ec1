/*
 * Runs a sliding-block lock on a grid, where each piece covers a rectangle of cells and slides
 * along one axis only. Init marks every covered cell on an occupancy board. DragBegin scans that
 * board to find how far the grabbed piece can slide, and DragMove clamps the drag to that range.
 * DragEnd snaps the piece to whole cells, moves its marks on the board and checks whether the
 * target piece has reached its goal cell. Row indices grow as anchored y falls, so the vertical
 * code inverts the sign.
 */
using DG.Tweening;
using PathologicalGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
public class LockKlotskiBase : LockBase
{
    public int m_SizeX;
    public int m_SizeY;
    public float m_GridSize;
    public LockKlotskiDragItem m_TargetItem;
    public int m_TargetX;
    public int m_TargetY;
    /// <summary>
    /// Occupancy grid of m_SizeX by m_SizeY cells, where 1 means a piece covers the cell and 0
    /// means it is free.
    /// </summary>
    int[,] m_CheckBoard;
    LockKlotskiDragItem[] m_AllItems;
    public override void Init(params string[] itemName)
    {
        if (itemName.Length > 0)
        {
            m_BagItemName = itemName[0];
        }
        m_CheckBoard = new int[m_SizeX, m_SizeY];
        m_AllItems = new LockKlotskiDragItem[m_Triggers.Length];
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            m_AllItems[i] = m_Triggers[i].GetComponent<LockKlotskiDragItem>();
            m_AllItems[i].Init(this);
            // Together these loops mark the piece's whole rectangle. For example, a piece at (1,
            // 2) of size 2 by 3 marks columns 1 to 2 in rows 2 to 4. A piece reaching past the
            // board throws an index exception here.
            m_CheckBoard[m_AllItems[i].m_PosX, m_AllItems[i].m_PosY] = 1;
            for (int j = 1; j < m_AllItems[i].m_SizeX; j++)
            {
                m_CheckBoard[m_AllItems[i].m_PosX + j, m_AllItems[i].m_PosY] = 1;
            }
            for (int j = 1; j < m_AllItems[i].m_SizeY; j++)
            {
                for (int k = 0; k < m_AllItems[i].m_SizeX; k++)
                    m_CheckBoard[m_AllItems[i].m_PosX + k, m_AllItems[i].m_PosY + j] = 1;
            }
        }
    }
    public void ChargeOpen()
    {
        if (m_TargetItem.m_PosX == m_TargetX && m_TargetItem.m_PosY == m_TargetY)
        {
            LockOpen();
        }
    }
    // 区域内是否有格子被占用
    bool IsBlocked(int x, int y, int sizeX, int sizeY)
    {
        // Callers keep the tested rectangle inside the board, because indices outside it throw.
        for (int i = x; i < x + sizeX; i++)
            for (int j = y; j < y + sizeY; j++)
                if (m_CheckBoard[i, j] == 1)
                    return true;
        return false;
    }
    RectTransform m_trans;
    Vector2 m_regionPos;
    float minX, maxX, minY, maxY;
    public void DragBegin(LockKlotskiDragItem Item)
    {
        // 纪录拖拽对象
        m_trans = Item.GetComponent<RectTransform>();
        m_regionPos = m_trans.anchoredPosition;
        // 水平拖拽
        if (Item.m_MoveType == 0)
        {
            // Walks outward one column at a time, testing a one-column strip as tall as the piece.
            // It stops at the first blocked column or at the board edge, so min and max end as the
            // farthest free column on each side.
            int min = Item.m_PosX;
            int max = Item.m_PosX;
            for (int i = Item.m_PosX - 1; i >= 0; i--)
            {
                if (IsBlocked(i, Item.m_PosY, 1, Item.m_SizeY))
                {
                    break;
                }
                else
                {
                    min--;
                }
            }
            for (int i = Item.m_PosX + Item.m_SizeX; i < m_CheckBoard.GetLength(0); i++)
            {
                if (IsBlocked(i, Item.m_PosY, 1, Item.m_SizeY))
                {
                    break;
                }
                else
                {
                    max++;
                }
            }
            // Turns free columns into pixel limits. At column 2, with columns 0 and 1 free and
            // column 3 blocked, min is 0 and max stays 2, so the piece may move two cells left and
            // none right.
            minX = m_trans.anchoredPosition.x - (Item.m_PosX - min) * m_GridSize;
            maxX = m_trans.anchoredPosition.x + (max - Item.m_PosX) * m_GridSize;
        }
        // 垂直拖拽
        else if (Item.m_MoveType == 1)
        {
            int min = Item.m_PosY;
            int max = Item.m_PosY;
            for (int i = Item.m_PosY - 1; i >= 0; i--)
            {
                if (IsBlocked(Item.m_PosX, i, Item.m_SizeX, 1))
                {
                    break;
                }
                else
                {
                    min--;
                }
            }
            for (int i = Item.m_PosY + Item.m_SizeY; i < m_CheckBoard.GetLength(1); i++)
            {
                if (IsBlocked(Item.m_PosX, i, Item.m_SizeX, 1))
                {
                    break;
                }
                else
                {
                    max++;
                }
            }
            // Free rows above the piece (smaller index) allow a higher y, so maxY uses PosY - min
            // and minY uses max - PosY.
            minY = m_trans.anchoredPosition.y - (max - Item.m_PosY) * m_GridSize;
            maxY = m_trans.anchoredPosition.y + (Item.m_PosY - min) * m_GridSize;
        }
        else
        {

        }
    }
    public void DragMove(LockKlotskiDragItem Item, Vector2 Delta)
    {
        if (Item.m_MoveType == 0)
        {
            // Only the axis of the piece's move type changes; any other move type leaves the piece
            // where it is.
            m_trans.anchoredPosition = new Vector2(Mathf.Clamp(m_trans.anchoredPosition.x + Delta.x, minX, maxX), m_trans.anchoredPosition.y);
        }
        else if (Item.m_MoveType == 1)
        {
            m_trans.anchoredPosition = new Vector2(m_trans.anchoredPosition.x, Mathf.Clamp(m_trans.anchoredPosition.y + Delta.y, minY, maxY));
        }
        else
        {

        }
    }
    public void DragEnd(LockKlotskiDragItem Item)
    {
        // 水平拖拽
        if (Item.m_MoveType == 0)
        {
            float movePos = m_trans.anchoredPosition.x - m_regionPos.x;
            // 位移太小
            if (Mathf.Abs(movePos) < 10)
            {
                m_trans.anchoredPosition = m_regionPos;
                return;
            }
            // 位移格子数
            int count;
            if (movePos > 0)
            {
                // Rounds away from zero, so any release past 10 units advances at least one cell.
                // With cells of 100, a gap of 30 gives 1 and a gap of -130 gives -2. The clamp in
                // DragMove keeps the count within the free cells found in DragBegin.
                count = Mathf.CeilToInt(movePos / m_GridSize);
            }
            else
            {
                count = Mathf.FloorToInt(movePos / m_GridSize);
            }
            // 移动到对应位置
            m_regionPos.x += count * m_GridSize;
            m_trans.anchoredPosition = m_regionPos;
            // 矫正数组数据
            for (int i = 0; i < Item.m_SizeX; i++)
            {
                // The old cells are cleared before the position changes and the new ones are
                // marked after, so the board matches the piece once the drag ends.
                for (int j = 0; j < Item.m_SizeY; j++)
                    m_CheckBoard[Item.m_PosX + i, Item.m_PosY + j] = 0;
            }
            Item.m_PosX += count;
            for (int i = 0; i < Item.m_SizeX; i++)
            {
                for (int j = 0; j < Item.m_SizeY; j++)
                    m_CheckBoard[Item.m_PosX + i, Item.m_PosY + j] = 1;
            }
        }
        // 垂直拖拽
        else if (Item.m_MoveType == 1)
        {
            float movePos = m_trans.anchoredPosition.y - m_regionPos.y;
            // 位移太小
            if (Mathf.Abs(movePos) < 10)
            {
                m_trans.anchoredPosition = m_regionPos;
                return;
            }
            // 位移格子数
            int count;
            if (movePos > 0)
            {
                count = Mathf.CeilToInt(movePos / m_GridSize);
            }
            else
            {
                count = Mathf.FloorToInt(movePos / m_GridSize);
            }
            // 移动到对应位置
            m_regionPos.y += count * m_GridSize;
            m_trans.anchoredPosition = m_regionPos;
            // 矫正数组数据
            for (int i = 0; i < Item.m_SizeY; i++)
            {
                for (int j = 0; j < Item.m_SizeX; j++)
                    m_CheckBoard[Item.m_PosX + j, Item.m_PosY + i] = 0;
            }
            // Upward motion (positive y) lowers the row index, hence the subtraction.
            Item.m_PosY -= count;
            for (int i = 0; i < Item.m_SizeY; i++)
            {
                for (int j = 0; j < Item.m_SizeX; j++)
                    m_CheckBoard[Item.m_PosX + j, Item.m_PosY + i] = 1;
            }
        }
        else
        {

        }
        ChargeOpen();
    }
}
public class LockKlotskiDragItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Board cell of the piece's corner with the lowest column and row. DragEnd updates it, and it
    /// must match the piece's starting anchored position for the pixel limits to line up.
    /// </summary>
    public int m_PosX;
    public int m_PosY;
    public int m_SizeX;
    public int m_SizeY;
    public int m_MoveType;// 0 水平移动 1 垂直移动

    LockKlotskiBase m_Lock;
    public void Init(LockKlotskiBase Lock)
    {
        m_Lock = Lock;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        m_Lock.DragBegin(this);
    }

    public void OnDrag(PointerEventData eventData)
    {
        m_Lock.DragMove(this, eventData.delta);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        m_Lock.DragEnd(this);
    }
}
