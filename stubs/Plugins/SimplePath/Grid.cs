// Stand-in for SimplePath's (SimpleAI) Grid, the base class of the project's SimpleAI/SolidityGrid.cs: a grid of
// numRows x numCols square cells on the x-z plane starting at origin. Cell index = row * numCols + col.
using UnityEngine;

namespace SimpleAI
{
	public class Grid
	{
		protected Vector3 m_origin;
		protected int m_numRows;
		protected int m_numCols;
		protected float m_cellSize;

		public virtual void Awake(Vector3 origin, int numRows, int numCols, float cellSize, bool show)
		{
			m_origin = origin;
			m_numRows = numRows;
			m_numCols = numCols;
			m_cellSize = cellSize;
		}

		// The index of the cell holding pos (columns along x, rows along z); -1 when pos is off the grid.
		public int GetCellIndex(Vector3 pos)
		{
			int col = (int)System.Math.Floor((pos.x - m_origin.x) / m_cellSize);
			int row = (int)System.Math.Floor((pos.z - m_origin.z) / m_cellSize);
			return IsInBounds(col, row) ? row * m_numCols + col : -1;
		}

		public int GetRow(int index) { return index / m_numCols; }
		public int GetColumn(int index) { return index % m_numCols; }
		public bool IsInBounds(int index) { return index >= 0 && index < m_numRows * m_numCols; }
		public bool IsInBounds(int col, int row) { return col >= 0 && col < m_numCols && row >= 0 && row < m_numRows; }
	}
}
